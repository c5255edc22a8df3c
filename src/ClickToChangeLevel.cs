/*
 * Moves between the rooms of a world stored as strings in Globals.worldcode, indexed x + y * 10,
 * and rebuilds each room from its string: a name, a 59-column grid of block letters, a list of
 * moving and message blocks, and an optional background colour, separated by '~'. A click or
 * FakeMouseDown starts ChangeLevel. ChangeLevel may capture a screenshot or PNG, resets
 * Globals.buildcode, moves Globals.currentlevel and sets turnback to 1. Update then counts
 * turnback down once per frame and loads the new room on the frame that suits the mode. Outside
 * the main game the same pass writes the room being left back into worldcode, joins every room
 * into Globals.userlevels and saves them. Main-game blocks come from a pool of reused inactive
 * objects built in Start; the other modes instantiate fresh blocks, and edge markers, boundary
 * blocks and walls for empty rooms are drawn from the facing edges of the four neighbouring rooms.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

[Serializable]
public partial class ClickToChangeLevel : MonoBehaviour
{
    /// <summary>
    /// Room offset added to Globals.currentlevel when this object is clicked; for example (1, 0)
    /// moves one room along x, and ChangeLevel ignores any result outside 0..20 on either axis.
    /// </summary>
    public Vector2 change;
    /// <summary>
    /// Frame countdown that ChangeLevel sets to 1 and every Update decrements; starting at -1 means
    /// the first Update only does the editor undo clearing, and values below -1 trigger nothing.
    /// </summary>
    private int turnback = -1;
    /// <summary>
    /// Room being left, recorded by ChangeLevel so the editor save can write its contents back
    /// after currentlevel has already moved on.
    /// </summary>
    private Vector2 oldlevel;
    /// <summary>
    /// Block object cloned for every loaded block; its child 0 holds one child per block type,
    /// chosen by index, and child 2 is the visual LoadSpacerBlock switches on.
    /// </summary>
    public GameObject block;
    public bool clickable = true;
    /// <summary>
    /// Left null in the three level-select scenes, where Start does not look it up.
    /// </summary>
    private DynamicText leveltext;
    public GameObject redblock;
    public GameObject boundaryblock;
    public GameObject spacerblock;
    /// <summary>
    /// True: blocks come from the pool and load on the first Update after ChangeLevel. False:
    /// blocks are fresh instances, load one frame later, and the room being left is saved.
    /// </summary>
    public bool maingame;

    /// <summary>
    /// Pool of inactive block objects reused on every load; blocksused counts how many of them the
    /// current room has taken.
    /// </summary>
    private GameObject[] buildingblocks;
    private bool firstchange = true;
    private SpriteRenderer bgs;
    private Screenshot screenshot;
    public MapCode map;
    public bool loadbutton;
    /// <summary>
    /// One-shot flag: the next load skips saving and boundary drawing, then clears it.
    /// </summary>
    public bool dontdraw;
    public int blocksused;
    /// <summary>
    /// HelpBlock object, which UploadPNG re-enables once the PNG has been written.
    /// </summary>
    public GameObject g;

    public void Start()
    {
        g = GameObject.Find("HelpBlock");
        screenshot = GameObject.Find("Screenshot").GetComponent<Screenshot>();
        if (GameObject.Find("BG")) bgs = GameObject.Find("BG").GetComponent<SpriteRenderer>();

        // The pool grows 20 objects at a time through ExtendBlockArray when a room needs more.
        buildingblocks = new GameObject[300]; // for levels with lots of blocks in them. most levels dont need this. only extend it if needed
        if (Application.loadedLevelName != "LevelSelect" && Application.loadedLevelName != "PlayerPackLevelSelect" && Application.loadedLevelName != "XLLevelSelect")leveltext = GameObject.Find("Level text").GetComponent<DynamicText>();

        if (maingame)
        {
            // Cloning from a deactivated copy makes every pooled block start inactive instead of
            // showing at the block's position; the copy is destroyed once the pool is filled.
            GameObject baseBlock = Instantiate(block);
            baseBlock.SetActive(false);
            for (int i = 0; i < buildingblocks.Length; i++)
            {
                buildingblocks[i] = Instantiate(baseBlock);
                buildingblocks[i].name = "block" + i; // make it easier to find
            }
            Destroy(baseBlock);
        }
    }

    /// <summary>
    /// Reads the first six characters as RR, GG and BB hex pairs with full alpha; for example
    /// "FF8000" gives (255, 128, 0, 255). Shorter strings or non-hex characters throw from
    /// Substring or byte.Parse.
    /// </summary>
    public Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

    /// <summary>
    /// Inverse of HexToColor: two uppercase hex digits per channel with alpha dropped, so (255,
    /// 128, 0) becomes "FF8000".
    /// </summary>
    public string ColorToHex(Color32 color) => color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");

    public void Update()
    {
        // change the level stuff
        string leveltextsav = string.Empty;
        // This read happens before the load below replaces the text with the new room's name, so
        // the editor save still gets the name of the room being left.
        if (Application.loadedLevelName != "LevelSelect" && Application.loadedLevelName != "PlayerPackLevelSelect" && Application.loadedLevelName != "XLLevelSelect") leveltextsav = leveltext.GetText(); // save it from the dynamictext cause it gets wiped

        // Second frame after ChangeLevel: the build and delete flags raised there are lowered
        // again, so they stay raised from ChangeLevel until this frame.
        if (turnback == 0)
        {
            Globals.delete = false;
            Globals.build = false;
        }

        // Load frame: the main game loads on the first Update after ChangeLevel (turnback 1),
        // other modes one frame later (turnback 0), after the flags above have been lowered.
        if ((!maingame && turnback == 0) ||
            (maingame && turnback == 1))
        {
            // Taken before the new room's colour is applied, so the editor save below stores the
            // background of the room being left.
            string sBg = ColorToHex((Color32)bgs.color);
            // Rooms are stored ten per row, so room (3, 2) is entry 23; concatenating with an
            // empty string turns a null entry into an empty one.
            string levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + Globals.currentlevel.y * 10)];

            // An entry of one character or less counts as an empty room, and this includes the
            // empty entries RemoveEmptyLevels leaves behind.
            if (levelvecstring.Length > 1)
            {
                // load that level!
                Globals.spacetaken = new bool[1829];
                // The fields are name ~ grid ~ extras, with an optional fourth background field;
                // an entry with fewer than three fields throws on the next lines.
                string[] parts = levelvecstring.Split("~"[0]);

                string blocksofimportance = parts[1];
                string extrastuff = parts[2];
                string bg = "A2A894";
                if (parts.Length == 4) bg = parts[3];
                if (bgs.color != HexToColor(bg)) bgs.color = HexToColor(bg);

                leveltext.SetText(parts[0]); // fill in level name

                // do the block thing 
                blocksused = 0;
                for (int i = 0; i < blocksofimportance.Length; i++)
                {
                    // Each grid character gives its type as its offset from 'A': 'A' is type 0 and
                    // 'C' is type 2, while '0' (48) gives -17 and is skipped as an empty cell. The
                    // character index is the cell index used for positioning.
                    int val = (int)blocksofimportance[i];
                    val -= 65;
                    if (val >= 0)
                    {
                        // A type-0 cell that CheckIfReplaceable finds enclosed is loaded with the
                        // spacer visual instead of its normal one.
                        if (CheckIfReplaceable(blocksofimportance, i, val)) LoadSpacerBlock(i);
                        else LoadBlock(val, i);
                    }
                }

                // extra stuff now
                for (int i = 0; i < extrastuff.Split("{"[0]).Length - 1; i++)
                {
                    // Entries end with '{' and fields are separated by '}'; the text after the
                    // last '{' is not an entry, so the loop stops one short. For example
                    // "3}5}7}0}4{" gives type 3 from (5, 7) with end value (0, 4).
                    string[] extraparts = extrastuff.Split("{"[0])[i].Split("}"[0]);

                    // Empty pieces and pieces without a '}' are skipped.
                    if (extraparts.Length > 1)
                    {
                        // Type 24 entries carry x, y and the message text; every other type is
                        // read as a moving block with start and end pairs, and non-numeric fields
                        // throw from int.Parse.
                        if (int.Parse(extraparts[0]) == 24)
                        {
                            // message block
                            LoadMessageBlock(new Vector2(int.Parse(extraparts[1]),
                                                         int.Parse(extraparts[2])),
                                                         extraparts[3]);
                            // messageblock
                        }
                        else
                        {
                            // moving block
                            LoadMovingBlock(int.Parse(extraparts[0]),
                                            new Vector2(int.Parse(extraparts[1]),
                                                        int.Parse(extraparts[2])),
                                            new Vector2(int.Parse(extraparts[3]),
                                                        int.Parse(extraparts[4])));
                            // movingblock
                        }
                    }
                }
            }
            else
            {
                if (Application.loadedLevelName != "LevelSelect" && Application.loadedLevelName != "PlayerPackLevelSelect" && Application.loadedLevelName != "XLLevelSelect")
                    leveltext.SetText(string.Empty);
            }

            if (!dontdraw)
            {
                // Only outside the main game, and only when currentuserlevel indexes an existing
                // slot, is the room being left written back and the whole world saved.
                if (!maingame && Globals.userlevels.Length > Globals.currentuserlevel)
                {
                    // The entry uses the layout the loader reads: name, the 1829 buildcode cells,
                    // Globals.extra and the background hex, joined by '~'.
                    string s = leveltextsav + "~"; // preserve the text

                    // save block code
                    for (int i = 0; i < 1829; i++) // 61 * 30 
                    {
                        s += Globals.buildcode[i];
                    }

                    // extra things
                    s += "~" + Globals.extra + "~" + sBg; // extraedition stuff
                    // Cleared so the extras of the room just saved are not carried into the next
                    // save.
                    Globals.extra = string.Empty;

                    // Stored under oldlevel, not currentlevel, because ChangeLevel has already
                    // moved currentlevel to the room just loaded.
                    Globals.worldcode[(int)(oldlevel.x + oldlevel.y * 10)] = s;
                    // redraw the red blocks
                    if (!Globals.testing && !Globals.playing)
                    {
                        // Edge markers, and walls for an empty room, are built only while editing,
                        // not during testing or play.
                        DrawReds();
                        BuildWalls();
                    }

                    // update map
                    if (!loadbutton) map.UpdateMaps();

                    // save code so it can go to the play screen

                    s = string.Empty;
                    // Every entry is followed by '|', including the last, so each room's position
                    // among the separators matches its worldcode index.
                    for (int i = 0; i < Globals.worldcode.Length; i++)
                    {
                        s += Globals.worldcode[i] + "|";
                    }

                    // Empty rooms shrink to nothing between their separators, so the positions of
                    // the other rooms do not change.
                    Globals.userlevels[Globals.currentuserlevel] = RemoveEmptyLevels(s);
                    print("Saving " + Globals.worldcode[0] + " in slot " + Globals.currentuserlevel);
                    Globals.SaveUserLevels();
                }

                // Runs whenever drawing is not suppressed, in the main game as well as outside it.
                DrawBoundaries();
            }
            else
            {
                dontdraw = false;
            }


        }

        // Third frame after ChangeLevel, and also the very first Update because turnback starts at
        // -1: the editor's undo lists are emptied, outside testing and play.
        if (turnback == -1 && Application.loadedLevelName == "LevelEditor" && (!Globals.testing && !Globals.playing))
        {
            GameObject.Find("undo").GetComponent<UndoCode>().actions.Clear();
            GameObject.Find("undo").GetComponent<UndoCode>().references.Clear();
        }

        // The countdown continues below -1, so none of the frame checks above fire again until
        // ChangeLevel sets it back to 1.
        turnback--;
    }

    public string RemoveEmptyLevels(string input)
    {
        // Removes every occurrence of an unnamed room with an all-'0' grid, no extras and the
        // default background; the surrounding '|' separators stay, so such a room becomes an empty
        // entry.
        input = input.Replace("~" + new string('0', 1829) + "~~A2A894", string.Empty);
        return input;
    }

    /// <summary>
    /// Grid cells run row by row, 59 per row, so 1829 cells make 31 rows and row 0 is the bottom of
    /// the screen. Only type-0 cells are considered, and only while playing. Interior cells
    /// (columns 2 to 56, rows 2 to 28) need all four sides full; the cases below check edge cells
    /// only on the sides that lie inside the grid.
    /// </summary>
    public bool CheckIfReplaceable(string level, int i, int val)
    {
        if (val == 0 && Globals.playing)
        {
            if (i % 59 > 1 && i % 59 < 57 && i >= 118 && i < 1829 - 118
            && FullLeft(level, i) && FullRight(level, i) && FullTop(level, i) && FullBottom(level, i))
            {
                return true;
            }

            // The two bottom rows have nothing below, so they check left, right and top; indexes 0
            // and 1 are excluded so FullLeft's i - 2 never goes below zero.
            if (i < 118 && i > 1
            && FullLeft(level, i) && FullRight(level, i) && FullTop(level, i))
            {
                return true;
            }
            // The two top rows check left, right and bottom; the last cell is excluded so
            // FullRight's i + 1 stays in range.
            if (i > 1829 - 118 && i < level.Length - 1
            && FullLeft(level, i) && FullRight(level, i) && FullBottom(level, i))
            {
                return true;
            }

            // Left-hand column in rows 2 to 28: the side facing off the grid is not checked.
            if (i % 59 == 0 && i >= 118 && i < 1829 - 118
            && FullRight(level, i) && FullBottom(level, i) && FullTop(level, i))
            {
                return true;
            }
            // Right-hand column in rows 2 to 28, mirroring the case above.
            if (i % 59 == 58 && i >= 118 && i < 1829 - 118
            && FullLeft(level, i) && FullBottom(level, i) && FullTop(level, i))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the cell one or two to the left is full. Otherwise, past the first row and with
    /// both diagonal rows in range, it needs a full cell one or two to the left in the row below
    /// and also in the row above. Example: with both left cells empty but i - 60 and i + 58 full,
    /// the result is true.
    /// </summary>
    public bool FullLeft(string level, int i)
    {
        bool first = FullBlock(level[i - 1]);
        if (!first)
        {
            first = FullBlock(level[i - 2]);
        }

        bool second = first;

        if (i > 59 && !second && i - 2 - 59 >= 0 && i - 1 + 59 < level.Length)
        {
            first = FullBlock(level[i - 2 - 59]);
            if (!first)
            {
                first = FullBlock(level[i - 1 - 59]);
            }
            if (first)
            {
                first = FullBlock(level[i - 1 + 59]);
                if (!first)
                {
                    first = FullBlock(level[i - 2 + 59]);
                }
            }

            second = first;
        }
        return second;
    }

    /// <summary>
    /// Mirror of FullLeft on the right; only the i + 2 read is bounds-checked, and the callers keep
    /// i below the last cell so i + 1 stays in range.
    /// </summary>
    public bool FullRight(string level, int i)
    {
        bool first = FullBlock(level[i + 1]);
        if (!first && i + 2 < level.Length)
        {
            first = FullBlock(level[i + 2]);
        }

        bool second = first;

        if (i > 59 && !second && i + 2 + 59 < level.Length && i + 1 - 59 >= 0)
        {
            first = FullBlock(level[i + 2 - 59]);
            if (!first)
            {
                first = FullBlock(level[i + 1 - 59]);
            }
            if (first)
            {
                first = FullBlock(level[i + 1 + 59]);
                if (!first)
                {
                    first = FullBlock(level[i + 2 + 59]);
                }
            }

            second = first;
        }


        return second;
    }

    /// <summary>
    /// Looks one and two rows up (59 and 118 cells). When both are empty and the cell is not in the
    /// first or last column, it needs a full cell one or two rows up in the column to the right and
    /// also in the column to the left. Callers use it only up to row 28, so i + 118 stays in range.
    /// </summary>
    public bool FullTop(string level, int i)
    {
        bool first = FullBlock(level[i + 59]);
        if (!first)
        {
            first = FullBlock(level[i + (59 * 2)]);
        }

        bool second = first;

        if (i % 59 > 0 && i % 59 < 58 && !second)
        {
            first = FullBlock(level[i + 59 + 1]);
            if (!first)
            {
                first = FullBlock(level[i + (59 * 2) + 1]);
            }
            if (first)
            {
                first = FullBlock(level[i + 59 - 1]);
                if (!first)
                {
                    first = FullBlock(level[i + (59 * 2) - 1]);
                }
            }

            second = first;
        }


        return second;
    }

    /// <summary>
    /// Mirror of FullTop looking down; callers use it only from row 2 upward, so i - 118 is never
    /// negative.
    /// </summary>
    public bool FullBottom(string level, int i)
    {
        bool first = FullBlock(level[i - 59]);
        if (!first)
        {
            first = FullBlock(level[i - (59 * 2)]);
        }

        bool second = first;

        if (i % 59 > 0 && i % 59 < 58 && !second)
        {
            first = FullBlock(level[i - 59 + 1]);
            if (!first)
            {
                first = FullBlock(level[i - (59 * 2) + 1]);
            }
            if (first)
            {
                first = FullBlock(level[i - 59 - 1]);
                if (!first)
                {
                    first = FullBlock(level[i - (59 * 2) - 1]);
                }
            }

            second = first;
        }

        return second;
    }

    /// <summary>
    /// Clicks are ignored while clickable is false; FakeMouseDown starts the same change without
    /// that check.
    /// </summary>
    public void OnMouseDown()
    {
        if (clickable) StartCoroutine(ChangeLevel(change));

    }

    public void FakeMouseDown() => StartCoroutine(ChangeLevel(change));

    /// <summary>
    /// Places one block of the given type at grid cell i, at x = column * 0.32 - 9.28 and y = row *
    /// 0.32 - 4.48. For example, cell 120 (row 2, column 2) lands at (-8.64, -3.84), and column 58
    /// sits at x = 9.28.
    /// </summary>
    public void LoadBlock(int blocktype, int i)
    {
        // stupid unity rules so gotta do this
        GameObject addBlock = null;

        if (maingame)
        {
            // The pool grows by 20 before its last slot is taken, so blocksused always indexes an
            // existing object.
            if (blocksused >= buildingblocks.Length - 1) ExtendBlockArray(20);
            addBlock = buildingblocks[blocksused];
            blocksused++;
            addBlock.SetActive(true);
            // A pooled object may still show a type or spacer from an earlier room, so every type
            // child is switched off and child 2 is hidden before the new type is enabled.
            for (int j = 0; j < addBlock.transform.GetChild(0).childCount; j++)
            {
                addBlock.transform.GetChild(0).GetChild(j).gameObject.SetActive(false);
            }

            addBlock.transform.GetChild(0).gameObject.SetActive(true);
            addBlock.transform.GetChild(2).gameObject.SetActive(false);

            addBlock.transform.position = new Vector2(((i - (Mathf.Floor((float)(i / 59))) * 59) * 0.32f) - 9.28f,
                (Mathf.Floor((float)(i / 59)) * 0.32f) - 4.48f);
        }
        else
        {
            addBlock = Instantiate(block);

            addBlock.transform.position = new Vector2(((i - (Mathf.Floor((float)(i / 59))) * 59) * 0.32f) - 9.28f,
                (Mathf.Floor((float)(i / 59)) * 0.32f) - 4.48f);
        }

        BlockCode bc = (BlockCode)addBlock.GetComponent(typeof(BlockCode));
        // Loaded blocks are marked planted rather than guide, original or dragged, with grid lines
        // hidden; the other loaders set the same flags.
        bc.guide = false; bc.original = false; bc.dragging = false;
        bc.gridlines.SetActive(false);

        bc.editorblock = true;
        bc.planted = true;
        bc.type = blocktype;

        // Child 0 holds one child per block type, picked by the type number; a type with no
        // matching child makes GetChild throw.
        addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);
    }

    /// <summary>
    /// Copies the existing objects into a longer array and fills the new slots with inactive clones
    /// named by their index; a pool of 300 extended by 20 gains block300 to block319.
    /// </summary>
    public void ExtendBlockArray(int l)
    {
        print("EXTENDING BLOCK ARRAY");
        // create new array with different length
        GameObject[] bb = new GameObject[buildingblocks.Length + l];
        for (int i = 0; i < buildingblocks.Length; i++)
        {
            bb[i] = buildingblocks[i];
        }

        // fill in the extra space with new objects
        GameObject baseBlock = Instantiate(block);
        baseBlock.SetActive(false);
        for (int i = buildingblocks.Length; i < bb.Length; i++)
        {
            bb[i] = Instantiate(baseBlock);
            bb[i].name = "block" + i; // make it easier to find
        }
        Destroy(baseBlock);

        // set the BB to the new array
        buildingblocks = bb;
    }

    /// <summary>
    /// In the main game this takes a pooled block and shows child 2 instead of the type children,
    /// while still registering it as type 0. Outside the main game it falls back to an ordinary
    /// type-0 block.
    /// </summary>
    public void LoadSpacerBlock(int i)
    {
        if (maingame)
        {
            if (blocksused >= buildingblocks.Length - 1) ExtendBlockArray(20);
            GameObject addBlock = buildingblocks[blocksused];
            blocksused++;
            addBlock.SetActive(true);
            addBlock.transform.GetChild(2).gameObject.SetActive(true);
            addBlock.transform.GetChild(0).gameObject.SetActive(false);

            addBlock.transform.position = new Vector2(((i - (Mathf.Floor((float)(i / 59))) * 59) * 0.32f) - 9.28f,
                                                  (Mathf.Floor((float)(i / 59)) * 0.32f) - 4.48f);

            BlockCode bc = (BlockCode)addBlock.GetComponent(typeof(BlockCode));
            bc.guide = false; bc.original = false; bc.dragging = false;
            bc.gridlines.SetActive(false);

            bc.editorblock = true;
            bc.planted = true;
            bc.type = 0;
        }
        else
        {
            LoadBlock(0, i);
        }
    }

    /// <summary>
    /// These blocks are always fresh instances, even in the main game. The end pair acts as an
    /// offset from the start: the path line is drawn to start + end, and the direction comes from
    /// end alone.
    /// </summary>
    public void LoadMovingBlock(int blocktype, Vector2 startpos, Vector2 endpos)
    {
        GameObject addBlock = Instantiate(block);


        BlockCode bc = (BlockCode)addBlock.GetComponent(typeof(BlockCode));
        bc.guide = false; bc.original = false; bc.dragging = false;
        bc.gridlines.SetActive(false);

        bc.editorblock = true;
        bc.planted = true;
        bc.type = blocktype;

        // Grid units are scaled straight to world units here, without the -9.28 and -4.48 offsets
        // that grid-cell blocks use.
        addBlock.transform.position = startpos * 0.32f;
        addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);

        if (blocktype != (int)BlockType.MaceSaw) // not the spinning mace
        {
            MovingBlockCode mBC = (MovingBlockCode)addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(MovingBlockCode));

            mBC.showline = true;
            mBC.DrawLineTo((startpos + endpos) * 0.32f);

            mBC.startpos = startpos * 0.32f;
            mBC.endpos = endpos * 0.32f;

            // calculate directional velocity
            float targetAngle = Mathf.Atan2(mBC.endpos.y, mBC.endpos.x);
            // For end (0, 3) the angle is pi/2, giving a velocity of about (0, speed); the x part
            // comes out as a tiny nonzero value in floating point, which the snapping below
            // removes.
            mBC.velocity.x = mBC.speed * Mathf.Cos(targetAngle);
            mBC.velocity.y = mBC.speed * Mathf.Sin(targetAngle);

            // Components under 0.0001 are snapped to zero so axis-aligned paths move along one
            // axis only.
            if (Mathf.Abs(mBC.velocity.x) < 0.0001f) mBC.velocity.x = 0;
            if (Mathf.Abs(mBC.velocity.y) < 0.0001f) mBC.velocity.y = 0;
        }
        else // The spinning mace
        {
            // The mace gets the same scaled start, end and path line, but no velocity.
            MaceCode mB = (MaceCode)addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(MaceCode));

            mB.startpos = startpos * 0.32f;
            mB.endpos = endpos * 0.32f;

            mB.DrawLineTo((startpos + endpos) * 0.32f);
        }
    }

    /// <summary>
    /// Always a fresh instance of the message block type at the scaled grid position, with its
    /// signpost text taken from the extras entry.
    /// </summary>
    public void LoadMessageBlock(Vector2 startpos, string message)
    {

        GameObject addBlock = Instantiate(block);

        BlockCode bc = (BlockCode)addBlock.GetComponent(typeof(BlockCode));
        bc.guide = false; bc.original = false; bc.dragging = false;
        bc.gridlines.SetActive(false);

        bc.editorblock = true;
        bc.planted = true;
        bc.type = (int)BlockType.Messageblock;

        addBlock.transform.position = startpos * 0.32f;
        addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);

        SignpostCode sc = (SignpostCode)addBlock.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(SignpostCode));

        // write the message thing while i still got it
        sc.message = message;
    }

    /// <summary>
    /// Saves the BG sprite's area of the screen as &lt;currentuserlevel&gt;.png in the persistent
    /// data folder. The area is the world rectangle 9.6 units either side of the BG position and
    /// 5.4 above and below it, converted to pixel corners by the main camera.
    /// </summary>
    public IEnumerator UploadPNG()
    {
        print("uploading png");

        // Find the BG
        Transform bg = GameObject.Find("BG").transform;

        // gotta screenPoint it to get the actual pixel values from a world position

        float width = Camera.main.WorldToScreenPoint(bg.position + (Vector3)new Vector2(9.6f, 0)).x - Camera.main.WorldToScreenPoint(bg.position - (Vector3)new Vector2(9.6f, 0)).x;
        float height = Camera.main.WorldToScreenPoint(bg.position + (Vector3)new Vector2(0, 5.4f)).y - Camera.main.WorldToScreenPoint(bg.position - (Vector3)new Vector2(0, 5.4f)).y;

        Rect ScreenShotArea = new Rect(Camera.main.WorldToScreenPoint(bg.position - (Vector3)new Vector2(9.6f, 0)).x, Camera.main.WorldToScreenPoint(bg.position - (Vector3)new Vector2(0, 5.4f)).y, width, height);

        // ReadPixels reads the current screen, so it waits for the end of the frame, when
        // rendering has finished.
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);
        tex.ReadPixels(ScreenShotArea, 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        // The texture is needed only for encoding, so it is destroyed straight after.
        Destroy(tex);

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, Globals.currentuserlevel + ".png"), bytes);

        // at the end enable the button again if in editor
        if (Application.loadedLevelName == "LevelEditor") g.SetActive(true);
    }

    /// <summary>
    /// Records the change and takes a screenshot while playing or testing, or a PNG when leaving
    /// room (10, 10) in the editor. It then moves to the new room if that room stays within 0..20
    /// on both axes.
    /// </summary>
    public IEnumerator ChangeLevel(Vector2 change)
    {
        if (Application.loadedLevelName == "LevelEditor")
        {
            print("kind trying");
            ((BlockCode)block.GetComponent(typeof(BlockCode))).ResetEditorBlock();
        }

        // Recorded even when the target turns out to be out of range.
        Globals.lastchange = change;
        if (loadbutton) map.UpdateMaps();
        if (firstchange) firstchange = false;

        if (Globals.playing || Globals.testing)
        {
            // The room only changes after the yield below, and blocks reload in a later Update, so
            // the captured frame still shows the room being left.
            StartCoroutine(screenshot.ScreenShot(change));
            yield return new WaitForEndOfFrame();
        }
        else if (Globals.currentlevel == new Vector2(10, 10) && Application.loadedLevelName == "LevelEditor")
        {
            // print out PNG file
            StartCoroutine(UploadPNG());
            yield return new WaitForEndOfFrame();
        }

        Vector2 newlevel = Globals.currentlevel + change;

        // Out-of-range targets change nothing, although the capture above has already run.
        if (!(newlevel.x < 0 || newlevel.y < 0 || newlevel.x > 20 || newlevel.y > 20))
        {
            // Every cell starts as "0", which the loader reads as empty and RemoveEmptyLevels
            // matches.
            Globals.buildcode = new string[1829]; // reset build code
            for (int i = 0; i < 1829; i++)
            {
                // haha yes im using a string array that only contains "0" and "1"
                Globals.buildcode[i] = "0";
            }

            // oldlevel must be taken before currentlevel moves, because the editor save in Update
            // writes to it.
            oldlevel = Globals.currentlevel;
            Globals.currentlevel += change;

            Globals.build = true;
            Globals.delete = true;
            // Starts the Update countdown that performs the load.
            turnback = 1;

            Globals.typeselected = -1;

            if (maingame)
            {
                // All pooled blocks are hidden so the next load can reuse them from index 0, where
                // blocksused restarts.
                foreach (GameObject g in buildingblocks) g.SetActive(false);
            }

        }


    }

    /// <summary>
    /// Marks where the neighbouring rooms touch this one. For each neighbour whose grid is longer
    /// than 10 characters, it scans the facing edge and places a red block on this screen's
    /// matching edge cell wherever Solid accepts: the room above (y - 1) gives its bottom row at y
    /// 5.12; the room below gives its top row at -4.48; the left room gives column 58 at x -9.28;
    /// the right room gives column 0 at x 9.28.
    /// </summary>
    public void DrawReds()
    {
        string levelvecstring = null;
        string[] parts = null;
        string blocksofimportance = null;
        int i = default;

        // Room y - 1 is the one above on screen; when y is below 1 there is no such room and the
        // string is empty.
        levelvecstring = Globals.currentlevel.y < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y - 1) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at top
                for (i = 0; i < 59; i++)
                {
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(redblock).transform.position = new Vector2(-9.28f + (i * 0.32f), 5.12f);
                    }
                }

            }
        }

        levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y + 1) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at bottom
                for (i = 0; i < 59; i++)
                {
                    // Length - (59 - i) walks the last 59 characters, the neighbour's top row; in
                    // a 1829-cell grid, i = 0 reads index 1770.
                    if (Solid(blocksofimportance[blocksofimportance.Length - (59 - i)]))
                    {
                        Instantiate(redblock).transform.position = new Vector2(-9.28f + (i * 0.32f), -4.48f);
                    }
                }
            }
        }

        // When x is below 1 there is no room to the left.
        levelvecstring = Globals.currentlevel.x < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x - 1 + ((Globals.currentlevel.y) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at left
                for (i = 58; i < blocksofimportance.Length; i += 59)
                {
                    // i = 58, 117, 176 and so on is the last column of each row, and row i / 59
                    // sets the height, so index 117 sits at y -4.16.
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(redblock).transform.position = new Vector2(-9.28f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f);
                    }
                }
            }
        }

        levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + 1 + ((Globals.currentlevel.y) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at right
                for (i = 0; i < blocksofimportance.Length; i += 59)
                {
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(redblock).transform.position = new Vector2(9.28f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same scan as DrawReds, but it places boundaryblock instances 0.64 units (two cells) beyond
    /// this screen's edges: y 5.76 and -5.12, x -9.92 and 9.92.
    /// </summary>
    public void DrawBoundaries()
    {
        string levelvecstring = null;
        string[] parts = null;
        string blocksofimportance = null;
        int i = default;

        levelvecstring = Globals.currentlevel.y < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y - 1) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at top
                for (i = 0; i < 59; i++)
                {
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(boundaryblock).transform.position = new Vector2(-9.28f + (i * 0.32f), 5.76f);
                    }
                }

            }
        }

        levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y + 1) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at bottom
                for (i = 0; i < 59; i++)
                {
                    if (Solid(blocksofimportance[blocksofimportance.Length - (59 - i)]))
                    {
                        Instantiate(boundaryblock).transform.position = new Vector2(-9.28f + (i * 0.32f), -5.12f);
                    }
                }
            }
        }

        levelvecstring = Globals.currentlevel.x < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x - 1 + ((Globals.currentlevel.y) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at left
                for (i = 58; i < blocksofimportance.Length; i += 59)
                {
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(boundaryblock).transform.position = new Vector2(-9.92f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f);
                    }
                }
            }
        }

        levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + 1 + ((Globals.currentlevel.y) * 10))];
        if (levelvecstring.Length > 10)
        {
            parts = levelvecstring.Split("~"[0]);

            blocksofimportance = parts[1];
            if (blocksofimportance.Length > 10)
            {
                // draw red at right
                for (i = 0; i < blocksofimportance.Length; i += 59)
                {
                    if (Solid(blocksofimportance[i]))
                    {
                        Instantiate(boundaryblock).transform.position = new Vector2(9.92f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the current room has no stored data. On each side it copies the neighbouring
    /// room's solid edge cells as type-0 blocks on this screen's edge, as DrawReds does. When that
    /// neighbour is empty or absent it builds a wall with a block on every second cell instead.
    /// </summary>
    public void BuildWalls()
    {
        if (string.IsNullOrEmpty(Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y) * 10))]))
        {
            // Like drawingreds but builds actual walls so the player wont get chucked

            GameObject tempblock = block;
            ((BlockCode)tempblock.GetComponent(typeof(BlockCode))).ChangeTo(0);
            // tempblock is the same object as block, not a copy, so the ChangeTo(0) call above
            // applies to the object that every Instantiate below clones.
            BlockCode blockCode = null;
            string levelvecstring = null;
            string[] parts = null;
            string blocksofimportance = null;
            int i = default;

            levelvecstring = Globals.currentlevel.y < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y - 1) * 10))];
            if (levelvecstring.Length > 10)
            {
                parts = levelvecstring.Split("~"[0]);

                blocksofimportance = parts[1];
                if (blocksofimportance.Length > 10)
                {
                    // draw red at top
                    for (i = 0; i < 59; i++)
                    {
                        if (Solid(blocksofimportance[i]))
                        {
                            blockCode = (BlockCode)Instantiate(tempblock, new Vector2(-9.28f + (i * 0.32f), 5.12f), Quaternion.identity).GetComponent(typeof(BlockCode));
                            blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                            blockCode.editorblock = true;
                        }
                    }

                }
            }
            else
            {
                print("nothing above");
                // Every second cell across the top: i = 0, 2, ..., 58 gives 30 blocks from x -9.28
                // to 9.28.
                for (i = 0; i < 59; i += 2)
                {
                    blockCode = (BlockCode)Instantiate(tempblock, new Vector2((i * 0.32f) - 9.28f, 5.12f), Quaternion.identity).GetComponent(typeof(BlockCode));
                    blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                    blockCode.editorblock = true;
                }
            }

            levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + ((Globals.currentlevel.y + 1) * 10))];
            if (levelvecstring.Length > 10)
            {
                parts = levelvecstring.Split("~"[0]);

                blocksofimportance = parts[1];
                if (blocksofimportance.Length > 10)
                {
                    // draw red at bottom
                    for (i = 0; i < 59; i++)
                    {
                        if (Solid(blocksofimportance[blocksofimportance.Length - (59 - i)]))
                        {
                            blockCode = (BlockCode)Instantiate(tempblock, new Vector2(-9.28f + (i * 0.32f), -4.48f), Quaternion.identity).GetComponent(typeof(BlockCode));
                            blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                            blockCode.editorblock = true;
                        }
                    }
                }
            }
            else
            {
                print("nothing below");
                for (i = 0; i < 59; i += 2)
                {
                    blockCode = (BlockCode)Instantiate(tempblock, new Vector2((i * 0.32f) - 9.28f, -4.48f), Quaternion.identity).GetComponent(typeof(BlockCode));
                    blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                    blockCode.editorblock = true;
                }
            }

            levelvecstring = Globals.currentlevel.x < 1 ? string.Empty : string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x - 1 + ((Globals.currentlevel.y) * 10))];
            if (levelvecstring.Length > 10)
            {
                parts = levelvecstring.Split("~"[0]);

                blocksofimportance = parts[1];
                if (blocksofimportance.Length > 10)
                {
                    // draw red at left
                    for (i = 58; i < blocksofimportance.Length; i += 59)
                    {
                        if (Solid(blocksofimportance[i]))
                        {
                            blockCode = (BlockCode)Instantiate(tempblock, new Vector2(-9.28f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f), Quaternion.identity).GetComponent(typeof(BlockCode));
                            blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                            blockCode.editorblock = true;
                        }
                    }
                }
            }
            else
            {
                print("nothing left");
                // Every second row from row 0 to row 28: i = 2 gives y -4.48 and i = 30 gives
                // 4.48, 15 blocks in all.
                for (i = 2; i < 31; i += 2)
                {
                    blockCode = (BlockCode)Instantiate(tempblock, new Vector2(-9.28f, (i * 0.32f) - 5.12f), Quaternion.identity).GetComponent(typeof(BlockCode));
                    blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                    blockCode.editorblock = true;
                }
            }

            levelvecstring = string.Empty + Globals.worldcode[(int)(Globals.currentlevel.x + 1 + ((Globals.currentlevel.y) * 10))];
            if (levelvecstring.Length > 10)
            {
                parts = levelvecstring.Split("~"[0]);

                blocksofimportance = parts[1];
                if (blocksofimportance.Length > 10)
                {
                    // draw red at right
                    for (i = 0; i < blocksofimportance.Length; i += 59)
                    {
                        if (Solid(blocksofimportance[i]))
                        {
                            blockCode = (BlockCode)Instantiate(tempblock, new Vector2(9.28f, -4.48f + Mathf.Floor((float)(i / 59)) * 0.32f), Quaternion.identity).GetComponent(typeof(BlockCode));
                            blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                            blockCode.editorblock = true;
                        }
                    }
                }
            }
            else
            {
                print("nothing right");
                // The same 15 positions on the right edge, at x 9.28.
                for (i = 2; i < 31; i += 2)
                {
                    blockCode = (BlockCode)Instantiate(tempblock, new Vector2(9.28f, (i * 0.32f) - 5.12f), Quaternion.identity).GetComponent(typeof(BlockCode));
                    blockCode.guide = false; blockCode.original = false; blockCode.dragging = false;

                    blockCode.editorblock = true;
                }
            }
        }
    }
}
