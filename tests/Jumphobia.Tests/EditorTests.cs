/*
 * End-to-end tests for the level editor and its level menu. The constructor sends each scene load
 * to a builder: EditorScene or MenuScene assemble their scenes in code, and any other scene goes
 * to Scenes.Load. Each test first fills Globals.userlevels and Globals.worldcode through Editor or
 * Menu. It then drives the scene frame by frame with Input and Host clicks, and checks
 * Globals.worldcode, Globals.spacetaken, Globals.currentlevel, text fields and the active objects.
 * Room, Level and With write level codes. Cell and Taken convert between a cell index and a world
 * position on the 59-wide grid, whose cells are 0.32 apart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : GameTest
{
    /// <summary>
    /// Every Host.LoadScene call passes through here, including the loads that the menu's new and
    /// edit buttons trigger. So those loads also get the code-built scenes, not a scene file.
    /// </summary>
    public EditorTests() => Host.SceneLoaded = s => { if (s == "LevelEditor") EditorScene(); else if (s == "LevelEditorMenu") MenuScene(); else Scenes.Load(s); };

    // a room's code: name~cells (59 x 31, 'A' = wall piece)~extras~background
    static string Room(string extras = "", string bg = "A2A894", params int[] cells)
    {
        // 1829 is 59 columns by 31 rows, all '0' to start; each listed index becomes 'A'. For
        // example, Room(cells: 1) puts a wall piece in the second cell of the bottom row.
        char[] b = new string('0', 1829).ToCharArray();
        foreach (int c in cells) b[c] = 'A';
        // The leading '~' leaves the name field empty. Extras and background follow as the third
        // and fourth '~'-separated fields.
        return "~" + new string(b) + "~" + extras + "~" + bg;
    }
    /// <summary>
    /// Splitting on '|' gives the name at index 0 and empties at 1 to 109, so the first room lands
    /// at index 110. Later rooms take 111 onward, which the tests read as currentlevel (10,10),
    /// (11,10) and so on. The trailing 290 separators pad the array with empty rooms.
    /// </summary>
    static string Level(string name, params string[] rooms) => name + new string('|', 110) + string.Join("|", rooms) + new string('|', 290);
    /// <summary>
    /// The +1 and +2 step over the room's leading '~'. For example, With(room, 98, '[') replaces
    /// the character that stands for cell 98.
    /// </summary>
    static string With(string room, int cell, char c) => room.Substring(0, cell + 1) + c + room.Substring(cell + 2);
    /// <summary>
    /// Cell 0 is the bottom-left cell at (-9.28, -4.48). For cell 100: 100 % 59 = 41 gives x =
    /// 41*0.32 - 9.28 = 3.84, and 100 / 59 = 1 gives y = -4.16.
    /// </summary>
    static Vector2 Cell(int c) => new Vector2(c % 59 * 0.32f - 9.28f, c / 59 * 0.32f - 4.48f);
    /// <summary>
    /// Inverts Cell, rounding each axis to the nearest cell so float error cannot pick a neighbour.
    /// Vector2.zero gives 29 + 14*59 = 855, the cell used for the centre piece further down.
    /// </summary>
    static bool Taken(Vector2 p) => Globals.spacetaken[(int)(Mathf.Round((p.x + 9.28f) / 0.32f) + Mathf.Round((p.y + 4.48f) / 0.32f) * 59)];
    /// <summary>
    /// Unlike GameObject.Find, this also reaches inactive objects, which is how the tests read
    /// dialogs that start hidden.
    /// </summary>
    static GameObject Any(string name) => Host.AllObjects().First(g => g.name == name);
    /// <summary>
    /// The editorblock flag leaves out the guide and the prefab, so the result holds only pieces
    /// placed in the room.
    /// </summary>
    static List<BlockCode> Pieces() => Host.ActiveObjects().Select(g => g.GetComponent<BlockCode>()).Where(b => b != null && b.editorblock).ToList();
    /// <summary>
    /// SingleOrDefault throws if two pieces sit at the same spot. The overlap test therefore
    /// queries Pieces() directly where two pieces share the centre.
    /// </summary>
    static BlockCode At(Vector2 p) => Pieces().SingleOrDefault(b => Vector2.Distance(b.transform.position, p) < 0.01f);
    static void Mouse(Vector2 p) => Input.mousePosition = Camera.main.WorldToScreenPoint(p);
    /// <summary>
    /// Press at a, let one frame pass, move to b for one frame, then release and run two frames.
    /// The editor sees a press, a move and a release in that order.
    /// </summary>
    static void Drag(Vector2 a, Vector2 b, int button = 0)
    {
        Mouse(a); Input.SetMouseButton(button, true); Host.Frame();
        Mouse(b); Host.Frame();
        Input.SetMouseButton(button, false); Host.Frame(2);
    }
    /// <summary>
    /// Presses and releases the right button over p, then runs six frames after the release before
    /// the caller checks the result.
    /// </summary>
    static void RightClick(Vector2 p) { Mouse(p); Input.SetMouseButton(1, true); Host.Frame(); Input.SetMouseButton(1, false); Host.Frame(6); }
    static void Click(string name, int frames = 2) { Host.Click(GameObject.Find(name)); Host.Frame(frames); }
    /// <summary>
    /// Holds LeftControl around the key, so Key(KeyCode.Z) sends Ctrl+Z, which the undo tests
    /// expect to act like the undo button.
    /// </summary>
    static void Key(KeyCode k) { Input.SetKey(KeyCode.LeftControl, true); Input.SetKey(k, true); Host.Frame(); Input.SetKey(k, false); Input.SetKey(KeyCode.LeftControl, false); Host.Frame(); }

    /// <summary>
    /// Every code-built button gets a sprite and a 0.5 by 0.5 box, so Host.Click and the simulated
    /// mouse can hit it.
    /// </summary>
    static T Btn<T>(string name, float x, float y, Transform parent = null) where T : Component
    {
        GameObject g = Scenes.Obj(name, parent, typeof(SpriteRenderer));
        Scenes.Box(g, 0.5f, 0.5f);
        g.transform.position = new Vector3(x, y);
        return g.AddComponent<T>();
    }
    /// <summary>
    /// Dialogs start inactive; the tests check activeSelf to see whether the code opened one.
    /// </summary>
    static GameObject Dialog(string name) { GameObject g = Scenes.Panel(name); g.SetActive(false); return g; }
    /// <summary>
    /// Reads the message text from the DynamicText on the panel's first child.
    /// </summary>
    static DynamicText TextOf(GameObject g) => g.transform.GetChild(0).GetComponent<DynamicText>();
    /// <summary>
    /// One minimap per x value, each placed at location (x, 10), the row where Level puts its
    /// rooms.
    /// </summary>
    static MapCode Map(Transform parent, params int[] xs)
    {
        MapCode map = Scenes.Add<MapCode>("Map", parent);
        map.maps = xs.Select(x => Scenes.Obj("Mini" + x, map.transform, typeof(SpriteRenderer), typeof(MiniMapCode)).GetComponent<MiniMapCode>()).ToArray();
        for (int i = 0; i < xs.Length; i++) map.maps[i].location = new Vector2(xs[i], 10);
        return map;
    }

    // the LevelEditor scene
    static void EditorScene()
    {
        // Builds just enough of the LevelEditor scene for the scripts the tests drive, and wires
        // each reference they read.
        Scenes.Room();
        GameObject block = Scenes.BlockPrefab();
        EditorCam cam = GameObject.Find("Main Camera").AddComponent<EditorCam>();
        cam.fader = Scenes.Obj("Fader", null, typeof(SpriteRenderer), typeof(FaderCode)).GetComponent<FaderCode>();
        cam.selector = Scenes.Obj("Selector", null, typeof(SpriteRenderer), typeof(Selector)).GetComponent<Selector>();
        UndoCode undo = Btn<UndoCode>("undo", -9, -6);
        RedoCode redo = Btn<RedoCode>("redo", -8, -6);
        // Undo and redo share the block prefab and point at each other, so each can hand actions
        // to the other.
        undo.block = redo.block = block; undo.redo = redo; redo.undo = undo;
        ReferenceHolder rh = Scenes.Add<ReferenceHolder>("ReferenceHolder");
        rh.undo = undo.gameObject; rh.redo = redo.gameObject;
        foreach (string s in new[] { "PlaceObjectSFX", "DeleteObjectSFX", "MenuButtonSFX" }) Scenes.Add<AudioSource>(s);
        DialogOpen d = Scenes.Add<DialogOpen>("DialogOpener");
        d.genericmessagedialog = Dialog("Message");
        d.genericmessage = TextOf(d.genericmessagedialog);
        HelpBlockCode help = Scenes.Add<HelpBlockCode>("HelpBlock");
        help.bg = Scenes.Obj("p", help.transform, typeof(SpriteRenderer));
        Scenes.Obj("a", help.bg.transform);
        Scenes.Add<DynamicText>("t", help.bg.transform);
        Scenes.Obj("DragGuide");
        Scenes.Add<GuyCode>("Guy").enabled = false;
        block.transform.GetChild(0).GetChild(24).GetComponent<SignpostCode>().message = ""; // as Unity serialises it
        // The guide is a clone of the block prefab. The level-change arrows use it as their block,
        // and the walls button uses it as its guide block.
        GameObject guide = Object.Instantiate(block);
        guide.name = "Guide";
        guide.GetComponent<BlockCode>().guide = true;
        Btn<ClickToChangeType>("piece0", -2, -6);
        Btn<ClickToChangeType>("piece20", -1, -6).type = 20;
        MapCode map = Map(null, 11);
        GameObject red = Host.Prefab(Scenes.Obj("Red")), edge = Host.Prefab(Scenes.Obj("Edge"));
        // Every arrow shares the guide, the Red and Edge prefabs and the minimap. Only the change
        // vector differs from one arrow to the next.
        ClickToChangeLevel Arrow(string name, float x, float y, Vector2 change, Transform parent = null)
        {
            ClickToChangeLevel a = Btn<ClickToChangeLevel>(name, x, y, parent);
            a.change = change; a.block = guide; a.redblock = red; a.boundaryblock = edge; a.map = map;
            return a;
        }
        ClickToChangeLevel right = Arrow("rightbutton", 10.5f, 0, new Vector2(1, 0));
        // The right arrow is not clickable for changing levels directly; it carries the
        // create-room dialog component. The tests show it asks before entering an empty room,
        // moves straight into an existing one, and shows the out-of-bounds message past the last
        // room.
        right.clickable = false;
        ClickToShowCreateRoomDialog show = right.gameObject.AddComponent<ClickToShowCreateRoomDialog>();
        show.messagedialog = Dialog("OutOfBounds");
        show.message = TextOf(show.messagedialog);
        show.d = Dialog("CreateRoom");
        show.c = Btn<ClickToCreateRoom>("create", 0, -7, show.d.transform);
        Arrow("leftbutton", -10.5f, -6, new Vector2(-1, 0));
        Arrow("downbutton", -10.5f, -7, new Vector2(0, 1));
        Scenes.Add<ClickToLoadRoom>("loadroom").levelchanger = right;
        Btn<ClickToCentre>("centre", -7, -6).changer = right;
        Btn<ClickToBuildWalls>("walls", -5, -6).guideblock = guide;
        // Clear is an arrow with a zero change, parented under the hidden ClearDialog. The tests
        // must activate ClearDialog before clicking it.
        GameObject clear = Arrow("clear", -6, -6, Vector2.zero, Dialog("ClearDialog").transform).gameObject;
        clear.GetComponent<ClickToChangeLevel>().clickable = false;
        ClickToClear cc = clear.AddComponent<ClickToClear>();
        cc.maps = map; cc.messagedialog = show.messagedialog; cc.message = show.message;
        ColourSwitcherCode cs = Btn<ColourSwitcherCode>("colours", -4, -6);
        cs.bg = GameObject.Find("BG").GetComponent<SpriteRenderer>();
        cs.slider = Scenes.Obj("slider", null, typeof(SpriteRenderer));
        cs.sliderinside = cs.slider.GetComponent<SpriteRenderer>();
        Scenes.Obj("Location", null, typeof(DynamicText), typeof(KeepLocation));
        Scenes.Obj("Coords", null, typeof(DynamicText), typeof(KeepCurrentLevel));
        GameObject md = Scenes.Obj("MultiDelete", null, typeof(MultiDeleteCode));
        // The box-delete collider starts disabled. The box-delete test expects it to be disabled
        // again once the delete finishes.
        Scenes.Box(md, 0.32f, 0.32f).enabled = false;
        md.GetComponent<MultiDeleteCode>().undo = undo;
    }

    /// <summary>
    /// Loads the given rooms as the only user level, with the first room at worldcode[110]. It then
    /// runs 60 frames before any input.
    /// </summary>
    static void Editor(params string[] rooms)
    {
        Globals.userlevels = new[] { Level("Test", rooms) };
        Globals.worldcode = Globals.userlevels[0].Split('|');
        Host.LoadScene("LevelEditor");
        Host.Frame(60); // the EditorCam glides into place
    }

    // the LevelEditorMenu scene: the level list, the selected level's panel and the new-level button
    static void MenuScene()
    {
        Scenes.Camera();
        GameObject button = Host.Prefab(Scenes.Obj("LevelButton"));
        Scenes.Box(button, 4, 2);
        button.AddComponent<ClickToEditLevel>().dt = Scenes.Add<DynamicText>("Name", button.transform);
        EditorLevelListCode list = Scenes.Add<EditorLevelListCode>("LevelList");
        list.button = button;
        // The list sits on the left and the selection panel on the right. Buttons() finds the list
        // buttons by their ClickToEditLevel component.
        list.transform.position = new Vector3(-5, 0);
        RightSideSwitcher rs = Scenes.Add<RightSideSwitcher>("RightSide");
        rs.noselection = Scenes.Obj("NoSelection", rs.transform);
        Transform sel = (rs.selection = Scenes.Obj("Selection", rs.transform)).transform;
        rs.selection.SetActive(false);
        Scenes.Obj("LevelName", sel, typeof(DynamicText), typeof(KeepLevelName));
        Scenes.Obj("Thumbnail", sel, typeof(SpriteRenderer), typeof(LoadLevelImage));
        // Minimaps at x 10 and 11 show rooms 110 and 111 of the selected level. The menu flag
        // marks them as the menu's copies.
        Map(sel, 10, 11).menu = true;
        Btn<EditLevelButton>("edit", 5, -3, sel);
        ClickToRenameLevel rename = Btn<ClickToRenameLevel>("rename", 6, -3, sel);
        rename.entrytext = Scenes.Add<DynamicText>("RenameEntry");
        rename.levellist = list.gameObject;
        Btn<ClickToDeleteLevel>("delete", 7, -3, sel);
        ClickToCreateNewLevel create = Btn<ClickToCreateNewLevel>("new", 5, 4);
        create.lname = Scenes.Add<DynamicText>("NewName");
        create.list = list;
    }

    // the user's levels, each with the thumbnail the editor left (20 + its index pixels wide), and the level list
    static void Menu(params string[] levels)
    {
        Globals.userlevels = levels;
        // Writes a thumbnail PNG for each level, i.png, 20 + i pixels wide. The width tells which
        // level's image the panel loaded: index 1 gives 21.
        for (int i = 0; i < levels.Length; i++) File.WriteAllBytes(Path.Combine(Application.persistentDataPath, i + ".png"), new Texture2D(20 + i, 10).EncodeToPNG());
        Host.LoadScene("LevelEditorMenu");
        Host.Frame(12);
    }
    static List<ClickToEditLevel> Buttons() => Host.ActiveObjects().Select(g => g.GetComponent<ClickToEditLevel>()).Where(b => b != null).ToList();
    /// <summary>
    /// Labels come from each button's DynamicText, in list order.
    /// </summary>
    static string[] Names() => Buttons().Select(b => b.dt.GetText()).ToArray();

    [Fact]
    public void LevelListNamesTheSavedLevelsAndSelectingOneShowsItsNameMiniMapAndThumbnail()
    {
        // The second level has rooms at 110 and 111. So after selecting it, Mini11 must hold
        // exactly the code of its second room.
        Menu(Level("First", Room(cells: 1)), Level("Second", Room(cells: 1), Room(cells: 2)));
        Assert.Equal(new[] { "First", "Second" }, Names());
        Host.Click(Buttons()[1].gameObject);
        Host.Frame();
        Assert.True(Find<RightSideSwitcher>("RightSide").on);
        Assert.Equal(1, Globals.currentuserlevel);
        Assert.Equal("Second", Text("LevelName"));
        Assert.Equal(21, Find<SpriteRenderer>("Thumbnail").sprite.texture.width);
        Assert.Equal(Room(cells: 2), Find<MiniMapCode>("Mini11").x);
        Assert.True(Find<SpriteRenderer>("Mini11").enabled);
    }

    [Fact]
    public void LevelListSwitchesLevelsDeselectsOnASecondClickAndIgnoresADrag()
    {
        Menu(Level("First", Room(cells: 1)), Level("Second", Room(cells: 1), Room(cells: 2)));
        Vector2 first = Buttons()[0].transform.position;
        // A drag that starts on a button must not select its level.
        Drag(first, first + new Vector2(0, 1));
        Assert.False(Find<RightSideSwitcher>("RightSide").on);
        Host.Click(Buttons()[1].gameObject);
        // Clicking another button while one is selected switches the panel, then one frame lets it
        // reload. Level 0 has no room 111, so Mini11 hides while Mini10 stays shown.
        Host.Click(Buttons()[0].gameObject);
        Host.Frame();
        Assert.Equal(0, Globals.currentuserlevel);
        Assert.Equal(20, Find<SpriteRenderer>("Thumbnail").sprite.texture.width);
        Assert.False(Find<SpriteRenderer>("Mini11").enabled);
        Assert.True(Find<SpriteRenderer>("Mini10").enabled);
        // A second click on the selected button clears the selection, swapping the panel back to
        // NoSelection.
        Host.Click(Buttons()[0].gameObject);
        Assert.False(Any("Selection").activeSelf);
        Assert.True(GameObject.Find("NoSelection").activeSelf);
    }

    [Fact]
    public void NewLevelOpensInTheEditorAndIsKeptAcrossARestart()
    {
        Menu(Level("Old", Room(cells: 1)));
        Host.Click(Buttons()[0].gameObject); // with a level selected, its panel reads the new slot before the editor loads
        Find<DynamicText>("NewName").SetText("Mine");
        // 60 frames cover the load into the editor and the camera's glide.
        Click("new", 60);
        Assert.Equal("LevelEditor", Application.loadedLevelName);
        Assert.Equal(1, Globals.currentuserlevel);
        Assert.Equal("Mine", Globals.worldcode[0]);
        // A new level starts with exactly one piece, the entrance (type 26).
        Assert.Single(Pieces(), b => b.type == 26);
        // Restart followed by Globals.LoadUserLevels must read both levels back. This shows the
        // new one was saved and did not live only in memory.
        Restart();
        Globals.LoadUserLevels();
        Assert.Equal(new[] { "Old", "Mine" }, Globals.userlevels.Select(l => l.Split('|')[0]));
    }

    [Fact]
    public void RenameRelabelsTheListDeleteDropsALevelEditOpensOneAndAnUnnamedLevelGetsADefaultName()
    {
        Menu(Level("A", Room(cells: 1)), Level("B", Room(cells: 3)));
        Host.Click(Buttons()[0].gameObject);
        Find<DynamicText>("RenameEntry").SetText("A2");
        Click("rename");
        Assert.Equal(new[] { "A2", "B" }, Names());
        // After a delete the list is rebuilt, so it gets twelve frames before the names are read.
        Click("delete", 12);
        Assert.Equal(new[] { "B" }, Names());
        Host.Click(Buttons()[0].gameObject);
        Click("edit", 60);
        Assert.Equal("LevelEditor", Application.loadedLevelName);
        Assert.Equal("B", Globals.worldcode[0]);
        Assert.NotNull(At(Cell(3)));
        Host.LoadScene("LevelEditorMenu");
        // Clicking new with nothing typed gives the default name, here "User Level 1".
        Click("new");
        Assert.Equal("User Level 1", Globals.worldcode[0]);
    }

    [Fact]
    public void DraggingTheGuideWithAPieceChosenPlacesARectangleOfPieces()
    {
        Editor(Room(cells: 1));
        Click("piece0");
        // Pieces land 0.64 apart from (0,0) to (1.28,0.64): three columns and two rows, six
        // pieces. With the room's piece at cell 1, that makes seven, and the place sound plays
        // once per piece.
        Drag(Vector2.zero, new Vector2(1.28f, 0.64f));
        for (int i = 0; i < 6; i++)
        {
            Vector2 p = new Vector2(i % 3 * 0.64f, i / 3 * 0.64f);
            Assert.Equal(0, At(p).type);
            Assert.True(Taken(p));
        }
        Assert.Equal(7, Pieces().Count);
        Assert.Equal(6, Find<AudioSource>("PlaceObjectSFX").playCount);
        Mouse(new Vector2(1.0f, 0.5f));
        Host.Frame();
        Vector3 sel = GameObject.Find("Selector").transform.position;
        // The selector snaps to the nearest cell. x: (1.0 + 9.28)/0.32 = 32.1 rounds to 32, giving
        // 0.96. y: (0.5 + 4.48)/0.32 = 15.6 rounds to 16, giving 0.64.
        Assert.Equal(0.96f, sel.x, 3);
        Assert.Equal(0.64f, sel.y, 3);
    }

    [Fact]
    public void PlacingOverAPieceIsRefusedWithAMessageButAMovingPieceMayOverlap()
    {
        // Cell 59*14 + 29 is the centre, so a wall piece already stands at (0,0). The drag places
        // at -0.64 but is refused at 0 with the message.
        Editor(Room(cells: 59 * 14 + 29));
        Click("piece0");
        Drag(new Vector2(-0.64f, 0), Vector2.zero);
        Assert.NotNull(At(new Vector2(-0.64f, 0)));
        Assert.Equal(0, At(Vector2.zero).type);
        Assert.True(Any("Message").activeSelf);
        Assert.Equal("there is already a level piece there", TextOf(Any("Message")).GetText());
        Click("piece20");
        // A type 20 piece is let onto the occupied centre, so two pieces share (0,0), which is why
        // At() is not used there.
        Drag(Vector2.zero, Vector2.zero);
        Assert.Equal(new[] { 0, 20 }, Pieces().Where(b => b.transform.position.magnitude < 0.01f).Select(b => b.type).OrderBy(t => t));
    }

    [Fact]
    public void PaletteSetSingletonAndTypeArrowsChooseThePiece()
    {
        Editor(Room(cells: 1));
        BlockSetCode set = null; BlockCode shown = null;
        // The palette objects are built inside the already loaded editor. Each of the three slots
        // holds the variants 5, 9 and 12, and a shown block of type 43 sits between the two type
        // arrows.
        Host.Build(() =>
        {
            set = Scenes.Add<BlockSetCode>("Set");
            set.list = Scenes.Obj("List");
            for (int id = 0; id < 3; id++)
            {
                GameObject slot = Scenes.Obj("slot" + id, id == 0 ? null : set.list.transform, typeof(SpriteRenderer));
                EditorBlockCode e = Btn<EditorBlockCode>("s" + id, 2, -6 - id, slot.transform);
                e.blockset = set; e.blockid = id;
                foreach (int t in new[] { 5, 9, 12 }) Scenes.Obj("o" + t, e.transform, typeof(VarHolder)).GetComponent<VarHolder>().type = t;
            }
            Btn<SingletonEditorBlockCode>("single", 4, -6, Scenes.Obj("singlebg", null, typeof(SpriteRenderer)).transform).type = 24;
            shown = Object.Instantiate(Any("Block")).GetComponent<BlockCode>();
            shown.original = true; shown.type = 43;
            shown.transform.position = new Vector3(8.96f, 4.8f);
            foreach (int a in new[] { 1, -1 })
            {
                ChangeType ct = Btn<ChangeType>("arrow" + a, 6 + a, -6);
                ct.blocks = new[] { shown }; ct.amount = a;
            }
        });
        Host.Frame();
        // Dragging from s0 to s1 must pick type 9 and show only that variant. It also tints the
        // first slot and closes the list.
        Drag(new Vector2(2, -6), new Vector2(2, -7));
        Assert.Equal(9, Globals.typeselected);
        Assert.True(Any("o9").activeSelf && !Any("o5").activeSelf);
        Assert.Equal((Color)new Color32(255, 255, 138, 255), Find<SpriteRenderer>("slot0").color);
        Assert.False(set.list.activeSelf);
        // Clicking the chosen slot or the singleton again toggles the choice off, leaving
        // typeselected at -1.
        Click("s0");
        Assert.Equal(-1, Globals.typeselected);
        Click("single");
        Assert.Equal(24, Globals.typeselected);
        Click("single");
        Assert.Equal(-1, Globals.typeselected);
        Click("arrow1");
        // Each arrow click moves the shown type by its amount and shows the matching child of
        // inner. At type 44 the +1 arrow's collider is off until -1 brings it back.
        Assert.Equal(44, shown.type);
        Assert.True(shown.inner.transform.GetChild(44).gameObject.activeSelf);
        Assert.False(Find<Collider2D>("arrow1").enabled);
        Click("arrow-1");
        Assert.Equal(43, shown.type);
        Assert.True(Find<Collider2D>("arrow1").enabled);
    }

    [Fact]
    public void DraggingAPieceMovesItAndDraggingItOffTheGridDeletesIt()
    {
        Editor(Room(cells: new[] { 100, 200 }));
        Vector2 a = Cell(100), b = a + new Vector2(0.64f, 0.32f);
        Drag(a, b);
        Assert.Null(At(a));
        Assert.NotNull(At(b));
        Assert.True(Taken(b) && !Taken(a));
        // -9.92 is one cell left of the first column. Dropping a piece there deletes it and frees
        // its cell in spacetaken; -5.12 below the bottom row does the same.
        Drag(Cell(200), new Vector2(-9.92f, 0));
        Assert.Single(Pieces());
        Assert.False(Taken(Cell(200)));
        Drag(b, new Vector2(b.x, -5.12f));
        Assert.Empty(Pieces());
        Click("undo"); // the piece dragged off comes back where the drag began
        Assert.Equal(0, At(b).type);
        Assert.True(Taken(b));
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void RightClickAndBoxDeleteRemovePiecesButNotTheEntrance()
    {
        // Cell 98 holds the entrance '[' beside the wall pieces.
        Editor(With(Room(cells: new[] { 100, 102, 104, 300 }), 98, '['));
        foreach (int c in new[] { 300, 98 }) RightClick(Cell(c));
        Assert.Null(At(Cell(300)));
        Assert.False(Taken(Cell(300)));
        // Right-clicking the entrance removes nothing, so the delete sound has played once, for
        // cell 300 alone.
        Assert.Equal(1, Find<AudioSource>("DeleteObjectSFX").playCount);
        Drag(new Vector2(2.9f, -4.6f), new Vector2(4.7f, -3.8f), 1);
        GameObject box = GameObject.Find("MultiDelete");
        foreach (BlockCode p in Pieces())
            if (box.GetComponent<Collider2D>().OverlapPoint(p.transform.position)) box.SendMessage("OnTriggerEnter2D", p.GetComponent<Collider2D>());
        Host.Frame(5);
        // The box removes 100 and 102 but not 104 or the entrance, leaving those two in placement
        // order.
        Assert.Equal(new[] { 26, 0 }, Pieces().Select(p => p.type));
        Assert.NotNull(At(Cell(104)));
        Assert.False(Taken(Cell(100)) || Taken(Cell(102)));
        Assert.False(box.GetComponent<Collider2D>().enabled);
        // The entrance dragged off the grid is not deleted; it ends at the centre.
        Drag(Cell(98), new Vector2(-9.92f, 0));
        Assert.Equal(26, At(Vector2.zero).type);
    }

    [Fact]
    public void UndoTakesBackAPlacedPieceAndRedoPutsItBack()
    {
        Editor(Room(cells: 1));
        Click("piece0");
        Drag(Vector2.zero, Vector2.zero);
        string name = At(Vector2.zero).name;
        Key(KeyCode.Z);
        Assert.Null(At(Vector2.zero));
        Assert.False(Taken(Vector2.zero));
        Click("redo");
        Assert.Equal(name, At(Vector2.zero).name);
        Assert.True(Taken(Vector2.zero));
        Click("undo");
        Assert.Null(At(Vector2.zero));
    }

    [Fact]
    public void UndoAndRedoTakeBackAndRepeatMovesAndRemovalsOfEveryKindOfPiece()
    {
        // As the assertions read the extras: each one ends in '{' and its fields are split by '}'.
        // A type, then x and y as steps of 0.32 from the centre, then either end offsets (3,0
        // gives 0.96,0) or a signpost message.
        Editor(Room("20}0}0}3}0{24}5}4}hi{", "A2A894", 100));
        Vector2 a = Cell(100), b = a + new Vector2(0.64f, 0), sign = new Vector2(1.6f, 1.28f);
        Drag(a, b);
        Click("undo");
        Assert.NotNull(At(a));
        Click("redo");
        Assert.NotNull(At(b));
        Assert.Null(At(a));
        foreach (Vector2 p in new[] { b, Vector2.zero, sign }) RightClick(p);
        Assert.Empty(Pieces());
        // Three undos restore the three right-click removals with their settings, and three redos
        // remove them again.
        for (int i = 0; i < 3; i++) Key(KeyCode.Z);
        Assert.Equal(0, At(b).type);
        Assert.Equal(new Vector2(0.96f, 0), At(Vector2.zero).GetComponentsInChildren<MovingBlockCode>()[0].endpos);
        Assert.Equal("hi", At(sign).GetComponentsInChildren<SignpostCode>()[0].message);
        for (int i = 0; i < 3; i++) Click("redo");
        Assert.Empty(Pieces());
    }

    [Fact]
    public void ArrowToAnEmptyRoomAsksThenCreatesItAfterSavingTheRoomLeft()
    {
        // Cell 58 + 59*5 is the rightmost cell of row 5. The new room's left wall meets it at y =
        // 5*0.32 - 4.48 = -2.88, where one Red mark appears.
        string room = Room(cells: 58 + 59 * 5);
        Editor(room);
        Click("rightbutton");
        Assert.True(Any("CreateRoom").activeSelf);
        Assert.Equal(new Vector2(10, 10), Globals.currentlevel);
        Click("create");
        Assert.Equal(new Vector2(11, 10), Globals.currentlevel);
        // Before creating the room, the editor saves the room being left into worldcode and the
        // user level, along with its thumbnail file.
        Assert.Equal(room, Globals.worldcode[110]);
        Assert.Contains(room, Globals.userlevels[0]);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "0.png")));
        // walls: 30 top, 30 bottom, 15 right, and on the left one against the piece of the room left
        Assert.Equal(76, Pieces().Count);
        Vector2 edge = new Vector2(-9.28f, -2.88f);
        Assert.NotNull(At(edge));
        Assert.Single(Host.ActiveObjects(), g => g.name == "Red(Clone)" && Vector2.Distance(g.transform.position, edge) < 0.01f);
        Assert.Equal("1 east", Text("Location"));
        Assert.Equal("x: 1\ny: 0", Text("Coords"));
    }

    [Fact]
    public void RoomCodeRoundTripsItsPiecesMovingBlockSignpostAndColour()
    {
        string extras = "18}-20}-10}3}0{24}5}4}hello{";
        Editor(Room(extras, "112233", 100, 101));
        void Check(Color32 bg)
        {
            Assert.Equal(new[] { 0, 0 }, new[] { At(Cell(100)).type, At(Cell(101)).type });
            MovingBlockCode m = At(new Vector2(-6.4f, -3.2f)).GetComponentsInChildren<MovingBlockCode>()[0];
            Assert.Equal((new Vector2(-6.4f, -3.2f), new Vector2(0.96f, 0)), (m.startpos, m.endpos));
            Assert.Equal("hello", At(new Vector2(1.6f, 1.28f)).GetComponentsInChildren<SignpostCode>()[0].message);
            Assert.Equal((Color)bg, Find<SpriteRenderer>("BG").color);
        }
        Check(new Color32(0x11, 0x22, 0x33, 255));
        Vector2 c = GameObject.Find("colours").transform.position;
        // Moving the slider changes the background. Leaving by the left arrow writes the room back
        // with the colour 94A8A8 in place of 112233.
        Drag(c, c + new Vector2(1.28f, 0));
        Assert.Equal(c.x + 1.28f, GameObject.Find("slider").transform.position.x, 3);
        Click("leftbutton");
        Assert.Equal(Room(extras, "94A8A8", 100, 101), Globals.worldcode[110]);
        Click("centre");
        // Centre reloads room 110 from its code, so every piece, the moving block, the signpost
        // and the new colour must survive the trip through the room code.
        Check(new Color32(0x94, 0xA8, 0xA8, 255));
    }

    [Fact]
    public void WallsButtonWallsTheRoomArrowsStopAtTheEdgeCentreReturnsAndClearSparesTheEntrance()
    {
        // Five rooms fill 110 to 114. The walls button adds pieces up to 91 type 0 ones; (-8.64,
        // 5.12) is column 2 of the top row, row 30.
        Editor(Room(cells: 1), Room(cells: 2), Room(cells: 3), Room(cells: 4), Room(cells: 5));
        Click("walls");
        Assert.Equal(91, Pieces().Count(b => b.type == 0));
        Assert.NotNull(At(new Vector2(-8.64f, 5.12f)));
        for (int i = 0; i < 4; i++) Click("rightbutton");
        Assert.Equal(new Vector2(14, 10), Globals.currentlevel);
        Assert.NotNull(At(Cell(5)));
        Assert.False(Any("CreateRoom").activeSelf);
        Assert.Equal("4 east", Text("Location"));
        // A fifth right click stays at (14,10) and shows the out-of-bounds text, not the create
        // dialog.
        Click("rightbutton");
        Assert.Equal(new Vector2(14, 10), Globals.currentlevel);
        Assert.Equal("out of bounds\nyou cannot create a room there", TextOf(Any("OutOfBounds")).GetText());
        Click("centre");
        Assert.Equal(new Vector2(10, 10), Globals.currentlevel);
        Any("ClearDialog").SetActive(true);
        // Clear refuses the entrance room at (10,10) and leaves its piece.
        Click("clear");
        Assert.Equal("You cannot delete\nthe entrance room", TextOf(Any("OutOfBounds")).GetText());
        Assert.NotNull(At(Cell(1)));
        Click("rightbutton");
        Any("ClearDialog").SetActive(true);
        // In room 111, clear empties worldcode[111] and returns to (10,10), and the minimap for 11
        // hides.
        Click("clear", 6);
        Assert.Equal("", Globals.worldcode[111]);
        Assert.Equal(new Vector2(10, 10), Globals.currentlevel);
        Assert.False(Find<SpriteRenderer>("Mini11").enabled);
        Click("leftbutton");
        Click("downbutton");
        // Left then down from (10,10) moves one west and one south, which the Location text
        // reports.
        Assert.Equal("1 south, 1 west", Text("Location"));
    }
}
