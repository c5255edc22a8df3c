/*
 * Drives the level editor through its tools. Editor loads the LevelEditor scene and builds its
 * objects by hand with the Scenes helpers. It wires each tool button's public fields to the guide
 * block, the Guy, the map and the other buttons, then runs 60 frames. Each fact places pieces with
 * Place and Plant, clicks buttons or hovers the mouse, and checks Globals.worldcode,
 * Globals.userlevels, the clipboard or the objects in the scene. Room and Level build level
 * strings, and V and Cell turn grid places into world positions. Field builds a separate small
 * scene for the text-field facts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class EditorToolsTests : GameTest
{
    /// <summary>
    /// The level's name: the first '|'-separated part of Level's string, which the submit dialog
    /// quotes back.
    /// </summary>
    const string Name = "my level";
    /// <summary>
    /// Cell(128) works out as 128 % 59 = 10, minus 29, and 128 / 59 = 2, minus 14, giving V(-19,
    /// -12). Room puts its default '[' at cell 128, and the final test expects the Guy to stand
    /// here.
    /// </summary>
    static readonly Vector2 Entrance = Cell(128);
    ClickToChangeLevel right, left;
    GameObject toolbox, dialog;
    ClickToBuild build;
    ClickToTest test;
    ClickToStopTest stop;
    ClickToSubmitTest submit;
    ClickToCopyLevelCode copy;
    ClickToLoad load;
    ClickToLoadRoom loadroom;
    ClickToEditorMenu menu;
    RollToHelp roll;
    TooltipButton tip;
    GuyCode guy;
    HelpBlockCode help;
    Screenshot shot;

    /// <summary>
    /// Grid units to world units at 0.32 a step, so V(4, 0) is (1.28, 0).
    /// </summary>
    static Vector2 V(float x, float y) => new Vector2(x * 0.32f, y * 0.32f);
    /// <summary>
    /// Turns a flat cell index into a grid point, 59 cells to a row, with index 0 at V(-29, -14).
    /// </summary>
    static Vector2 Cell(int i) => V(i % 59 - 29, i / 59 - 14);
    static string Room(string extra = "", int cell = 128, char c = '[')
    {
        // The cells follow the leading '~', so cell i is character i + 1 of the room string, which
        // is how Saved reads it back.
        char[] b = new string('0', 1829).ToCharArray();
        b[cell] = c;
        return "~" + new string(b) + "~" + extra + "~A2A894";
    }
    /// <summary>
    /// Split on '|', this gives the name at index 0, empty parts 1 to 109, the room at 110 and
    /// empty parts 111 to 401. So worldcode[110] is the room being edited.
    /// </summary>
    static string Level(string room, string name = Name) => name + new string('|', 110) + room + new string('|', 291);
    static void Mouse(Vector2 p) => Input.mousePosition = UnityEngine.Camera.main.WorldToScreenPoint(p);
    static void Click(Component c) => Host.Click(c.gameObject);
    /// <summary>
    /// One frame per button change, so scripts see the press and the release in separate frames.
    /// </summary>
    static void Press(bool down) { Input.SetMouseButton(0, down); Host.Frame(); }
    static void ClickAt(Vector2 p) { Mouse(p); Press(true); Press(false); }
    /// <summary>
    /// The frame after the mouse moves lets a placed moving block or mace follow the mouse to end
    /// before the click fixes it there.
    /// </summary>
    static void Plant(Vector2 end) { Mouse(end); Host.Frame(); Press(true); Press(false); }
    /// <summary>
    /// Returns the first T found on the block or its children. Indexing the empty array throws if
    /// there is none.
    /// </summary>
    static T In<T>(BlockCode b) => b.GetComponentsInChildren<T>()[0];
    /// <summary>
    /// Single throws if no non-guide block, or more than one, lies within 0.01 of p, so each lookup
    /// also asserts exactly one block there.
    /// </summary>
    static BlockCode At(Vector2 p) => Host.ActiveObjects().Select(g => g.GetComponent<BlockCode>())
        .Single(b => b != null && !b.guide && Vector2.Distance(b.transform.position, p) < 0.01f);

    /// <summary>Places a piece the way the palette and the guide block do: select its type, click a cell.</summary>
    static BlockCode Place(int type, Vector2 at)
    {
        Globals.typeselected = type;
        ClickAt(at);
        // A frame after the release, before At searches for the new block.
        Host.Frame();
        return At(at);
    }

    /// <summary>
    /// Buttons sit in a row at y = -7, 1.5 apart, from slot 0 at x = -9 to slot 11 at x = 7.5. The
    /// 1 by 1 box is what Host.Click and mouse hovering hit.
    /// </summary>
    T Button<T>(string name, int slot, Transform parent = null) where T : Component
    {
        T c = Add<T>(name, parent);
        c.transform.position = new Vector2(slot * 1.5f - 9, -7);
        Box(c.gameObject, 1, 1);
        return c;
    }

    /// <summary>The LevelEditor scene, editing user level 0 at room 10,10.</summary>
    void Editor(string room = null)
    {
        // userlevels holds only this level and worldcode is its split form, so the two agree
        // before the scene loads.
        Globals.userlevels = new[] { Level(room ?? Room()) };
        Globals.worldcode = Globals.userlevels[0].Split('|');
        Host.LoadScene("LevelEditor");
        Build(() =>
        {
            GameObject block = BlockPrefab();
            block.transform.GetChild(0).GetChild(26).name = "Start"; // the entrance piece ClickToSubmitTest finds
            EditorCam cam = Camera().gameObject.AddComponent<EditorCam>();
            cam.selector = Obj("Selector", null, typeof(SpriteRenderer), typeof(Selector)).GetComponent<Selector>();
            cam.fader = Obj("Fader", null, typeof(SpriteRenderer), typeof(FaderCode)).GetComponent<FaderCode>();
            // A copy of the block prefab marked guide, which At skips. The Guy and the level
            // arrows are given it as their block.
            GameObject guide = Object.Instantiate(block);
            guide.GetComponent<BlockCode>().guide = true;
            foreach (string n in new[] { "DragGuide", "PlaceObjectSFX", "DeleteObjectSFX" }) Obj(n, null, typeof(AudioSource));
            Obj("BG", null, typeof(SpriteRenderer));
            Add<DynamicText>("Level text");
            Sounds();
            help = Add<HelpBlockCode>("HelpBlock");
            help.bg = Obj("panel", help.transform, typeof(SpriteRenderer));
            Obj("bg", help.bg.transform);
            Add<DynamicText>("text", help.bg.transform);
            shot = Obj("Screenshot", null, typeof(SpriteRenderer), typeof(Screenshot)).GetComponent<Screenshot>();
            shot.helpblock = help.gameObject;
            Box(shot.gameObject, 19.2f, 10.8f);
            ReferenceHolder refs = Add<ReferenceHolder>("ReferenceHolder");
            refs.undo = Obj("undo", null, typeof(SpriteRenderer), typeof(UndoCode));
            refs.redo = Obj("redo", null, typeof(SpriteRenderer), typeof(RedoCode));
            DialogOpen d = Add<DialogOpen>("DialogOpener");
            d.messagedialog = dialog = Panel("Dialog");
            d.message = dialog.GetComponentInChildren(typeof(DynamicText)) as DynamicText;
            Obj("Ready", dialog.transform, typeof(DynamicText), typeof(KeepReadyToSubmit));
            MapCode map = Add<MapCode>("Map");
            map.maps = new MiniMapCode[0];
            guy = Guy(guide);
            Box(guy.gameObject, 0.3f, 0.5f);
            (guy.editormode, guy.enabled, guy.transform.position) = (true, false, new Vector2(-100, -100));
            ClickToChangeLevel g = guy.GetComponent<ClickToChangeLevel>();
            (g.maingame, g.map) = (false, map);
            // Builds a level-change button that moves dx rooms along x and shares the guide, the
            // map and the Guy's loader blocks.
            ClickToChangeLevel Arrow(string name, int slot, int dx)
            {
                ClickToChangeLevel l = Button<ClickToChangeLevel>(name, slot);
                (l.change, l.block, l.map, l.redblock, l.boundaryblock, l.spacerblock) = (new Vector2(dx, 0), guide, map, g.redblock, g.boundaryblock, g.spacerblock);
                return l;
            }
            (right, left) = (Arrow("rightbutton", 0, 1), Arrow("leftbutton", 1, -1));
            right.dontdraw = true; // ClickToLoadRoom.Start's first load must not save over the level
            toolbox = Obj("toolbox");
            // Test is a child of the toolbox, so hiding the toolbox during a test hides it too.
            test = Button<ClickToTest>("Test", 2, toolbox.transform);
            stop = Button<ClickToStopTest>("StopTesting", 3);
            (stop.guy, stop.toolbox, stop.stopbutton, stop.sr, stop.text) = (guy.gameObject, toolbox, stop.gameObject, stop.gameObject.AddComponent<SpriteRenderer>(), Add<DynamicText>("t", stop.transform));
            (test.guy, test.toolbox, test.stopbutton, guy.stopper) = (guy.gameObject, toolbox, stop.gameObject, stop);
            // The SubmitPanel parent is what the final-test fact expects to see hidden.
            submit = Button<ClickToSubmitTest>("SubmitTest", 4, Obj("SubmitPanel").transform);
            (submit.guy, submit.toolbox, submit.stopbutton) = (guy, toolbox, stop.gameObject);
            copy = Button<ClickToCopyLevelCode>("Copy", 5);
            load = Button<ClickToLoad>("Load", 6);
            // Load, Build and LoadRoom all go through the right arrow to redraw the room.
            load.levelchanger = right;
            build = Button<ClickToBuild>("Build", 7);
            (build.changer, build.loadbutton) = (right, load);
            menu = Button<ClickToEditorMenu>("Menu", 8);
            (menu.cam, menu.screenshot, menu.helpblock) = (cam, shot, help.gameObject);
            roll = Button<RollToHelp>("Help", 9);
            (roll.helpblock, roll.message, roll.lines) = (help, "undo\nthe last change", 2);
            tip = Button<TooltipButton>("Tooltip", 10);
            Add<DynamicText>("label", tip.transform);
            // Dialog and Stop start hidden; the facts check that the tools turn them on.
            dialog.SetActive(false);
            stop.gameObject.SetActive(false);
            loadroom = Button<ClickToLoadRoom>("LoadRoom", 11);
            loadroom.levelchanger = right;
        });
        Host.Frame(60); // EditorCam settles
    }

    void DropGuy(Vector2 at)
    {
        // Test is clicked first; the click that drops the Guy comes only after the camera has
        // moved.
        Click(test);
        Host.Frame(60); // the Guy follows the mouse while EditorCam moves to the test view
        ClickAt(at);
    }

    /// <summary>
    /// Thumbnail image of a user level, named by its number, in the test's persistent data folder.
    /// </summary>
    string Png(int level) => Path.Combine(data, level + ".png");
    /// <summary>
    /// Reads a cell of the stored level's room: part 110 after splitting, then + 1 to skip the '~'.
    /// </summary>
    static char Saved(int cell) => Globals.userlevels[0].Split('|')[110][1 + cell];

    static SpriteRenderer Thumbnail()
    {
        SpriteRenderer sr = null;
        // LoadLevelImage fills this renderer's sprite from the selected level's image file.
        Build(() => sr = Obj("Thumbnail", null, typeof(SpriteRenderer), typeof(LoadLevelImage)).GetComponent<SpriteRenderer>());
        return sr;
    }

    [Fact]
    public void MovingBlockEndFollowsTheMouseUntilAClickPlantsIt()
    {
        Editor();
        // Type 18 places a moving block; its end is left unplanted, following the mouse.
        BlockCode b = Place(18, V(0, 0));
        MovingBlockCode m = In<MovingBlockCode>(b);
        // Before planting, endpos follows the mouse, and velocity points from start toward it: an
        // end to the right gives (0.15, 0).
        Mouse(V(4, 0));
        Host.Frame();
        Assert.Equal(V(4, 0), m.endpos);
        Assert.Equal(new Vector2(0.15f, 0), m.velocity);
        Plant(V(0, -3));
        // After planting, further mouse moves leave the end where it was planted.
        Mouse(V(6, 6));
        Host.Frame(3);
        Assert.True(b.planted);
        Assert.Equal(V(0, -3), m.endpos);
        Assert.Equal(new Vector2(0, -0.15f), m.velocity);
        Assert.Equal(V(0, 0), m.startpos);
    }

    [Fact]
    public void PlacedSignpostOpensTheKeyboardAndShowsItsTextCensored()
    {
        Editor();
        // Type 24 places a signpost, which opens the keyboard by itself.
        SignpostCode s = In<SignpostCode>(Place(24, V(0, 6)));
        Host.Frame(2);
        Assert.True(s.showing);
        // The test keyboard's text becomes the message. The shown text is lower-cased, with the
        // word starred and a trailing space.
        TouchScreenKeyboard.last.text = "Holy Shit";
        Host.Frame(2);
        Assert.Equal("Holy Shit", s.message);
        Assert.Equal("holy s**t ", s.messageText.text);
    }

    [Fact]
    public void MovingBlockMaceAndSignAreSavedWithTheRoomAndRebuiltFromIt()
    {
        Editor();
        Place(18, V(0, 0));
        Plant(V(4, 0));
        Place(37, V(0, 4));
        Plant(V(-2, 4));
        Place(24, V(0, 8));
        Host.Frame(2);
        TouchScreenKeyboard.last.text = "hi";
        // Leaving the room saves it into worldcode[110]. The sign is stored as its type 24, its
        // grid place 0,8 and its text.
        Click(right);
        Host.Frame(3);
        Assert.Contains("24}0}8}hi{", Globals.worldcode[110]);
        // Coming back rebuilds every piece from the saved string.
        Click(left);
        Host.Frame(3);
        Assert.Equal(V(4, 0), In<MovingBlockCode>(At(V(0, 0))).endpos);
        // The mace planted at V(-2, 4) from start V(0, 4) reads back as V(-2, 0), its end minus
        // its start.
        Assert.Equal(V(-2, 0), In<MaceCode>(At(V(0, 4))).endpos);
        Assert.Equal("hi", In<SignpostCode>(At(V(0, 8))).message);
    }

    [Fact]
    public void SignLeftOpenAfterATestTakesTypedKeysWithBackspaceUpTo140()
    {
        // The extra part adds a signpost holding "old" at V(0, 0), where the Guy will land.
        Editor(Room("24}0}0}old{"));
        SignpostCode s = In<SignpostCode>(At(V(0, 0)));
        DropGuy(V(0, 0));
        Assert.True(s.showing);
        // Escape ends the test, but the sign the Guy opened stays open to typed keys.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.False(Globals.testing);
        // A single backspace leaves "old" empty.
        Input.inputString = "\b";
        Host.Frame();
        Assert.Equal("", s.message);
        // Backspace removes the b, and the characters { | } ~ used as separators in level strings
        // are dropped, leaving "ac".
        Input.inputString = "ab\bc{|}~";
        Host.Frame();
        Assert.Equal("ac", s.message);
        // 200 typed characters are cut off at 140.
        Input.inputString = new string('x', 200);
        Host.Frame();
        Assert.Equal(140, s.message.Length);
    }

    [Fact]
    public void TestPlayDropsTheGuyWhereClickedAndStopPutsTheEditorBack()
    {
        Editor();
        // The entrance piece named "Start" in Editor.
        SpriteRenderer entrance = GameObject.Find("Start").GetComponent<SpriteRenderer>();
        DropGuy(V(6, 0));
        Assert.True(Globals.testing && guy.enabled && stop.gameObject.activeSelf);
        Assert.False(toolbox.activeSelf);
        Assert.Equal(V(6, 0), (Vector2)guy.transform.position);
        // The entrance is hidden while testing and shown again when the test stops.
        Assert.Equal(0, entrance.color.a);
        Click(stop);
        Assert.False(Globals.testing || guy.enabled || stop.gameObject.activeSelf);
        Assert.True(toolbox.activeSelf);
        Assert.Equal(1, entrance.color.a);
    }

    [Fact]
    public void TestStopsWhenTheGuyWalksOutIntoAnEmptyRoom()
    {
        Editor();
        // Near the room's right edge. Every room after part 110 is empty, so walking right leads
        // into one and the test ends.
        DropGuy(V(27, 0));
        Assert.True(Globals.testing);
        Input.SetKey(KeyCode.RightArrow, true);
        Host.Frame(60);
        Assert.False(Globals.testing);
        Assert.True(toolbox.activeSelf);
    }

    [Fact]
    public void FinalTestStartsAtTheEntranceAndItsPortalOffersToSubmit()
    {
        Editor();
        // Piece type 0 at cell 1035, which the room string stores as 'A'.
        Place(0, Cell(1035));
        // Submitting first saves the room, so Saved(1035) is 'A', and it starts the Guy at the
        // entrance rather than where the mouse is.
        Click(submit);
        Host.Frame(10);
        Assert.True(Globals.finaltest && Globals.testing);
        Assert.False(submit.transform.parent.gameObject.activeSelf);
        Assert.Equal(Entrance, (Vector2)guy.transform.position);
        Assert.Equal('A', Saved(1035));
        Assert.Equal(0, At(Cell(1035)).type);
        // A portal at the entrance, where the Guy stands, ends the final test and opens the submit
        // dialog.
        Build(() => Obj("Portal", null, typeof(PortalCode)).transform.position = Entrance);
        Host.Frame(10);
        Assert.False(Globals.testing || Globals.finaltest);
        Assert.True(dialog.activeSelf);
        Assert.Equal("Congratulations! Your level\n" + Name + " is ready to submit.\nSubmit now?", Text("Text"));
        // The Ready line shows the same message lower-cased.
        Assert.Equal("congratulations! your level\n" + Name + " is ready to submit.\nsubmit now?", Text("Ready"));
    }

    [Fact]
    public void PastedLevelCodeIsLoadedIntoTheEditor()
    {
        Editor();
        // A level named "pasted" with 'A' at cell 700 and no '[', so after loading no entrance
        // piece exists.
        GUIUtility.systemCopyBuffer = Level(Room("", 700, 'A'), "pasted");
        Click(load);
        Host.Frame(3);
        Assert.Equal("pasted", Globals.worldcode[0]);
        Assert.Equal(0, At(Cell(700)).type);
        Assert.Null(GameObject.Find("Start"));
    }

    [Fact]
    public void LevelCodeIsCopiedWholeAndBuildCopiesItWithoutEmptyRooms()
    {
        Editor();
        Click(copy);
        Assert.Equal(string.Join("|", Globals.worldcode), GUIUtility.systemCopyBuffer);
        // An extra room at part 111 with no pieces and no extras, which Build must drop.
        string empty = Globals.worldcode[111] = "~" + new string('0', 1829) + "~~A2A894";
        Click(build);
        Host.Frame(5);
        // The copied code still starts with the name, 110 separators and the edited room.
        Assert.StartsWith(Name + new string('|', 110) + "~", GUIUtility.systemCopyBuffer);
        Assert.DoesNotContain(empty, GUIUtility.systemCopyBuffer);
        // Build also clears the empty room in worldcode itself.
        Assert.Equal("", Globals.worldcode[111]);
    }

    [Fact]
    public void LoadRoomReplacesOnlyTheCurrentRoomAndShortCodesAreRefused()
    {
        Editor();
        string[] before = (string[])Globals.worldcode.Clone();
        // "not a level" is refused by both Load and LoadRoom. Each logs "invalid level code" once
        // and worldcode stays as it was.
        GUIUtility.systemCopyBuffer = "not a level";
        Click(load);
        Click(loadroom);
        Assert.Equal(before, Globals.worldcode);
        Assert.Equal(2, Host.Log.Count(l => l == "invalid level code"));
        // A bare room string is taken by LoadRoom and replaces only the current room; the name
        // part stays.
        GUIUtility.systemCopyBuffer = Room("", 700, 'A');
        Click(loadroom);
        Host.Frame(3);
        Assert.Equal(0, At(Cell(700)).type);
        Assert.Null(GameObject.Find("Start"));
        Assert.Equal(before[0], Globals.worldcode[0]);
    }

    [Fact]
    public void LeavingTheEditorSavesTheLevelAndItsThumbnailShowsInTheMenu()
    {
        Editor();
        // The old image is removed, so the width check reads a file written by this run.
        File.Delete(Png(0));
        Place(0, Cell(1035));
        // The menu button takes the screenshot at once and moves it up to y = 20.
        Click(menu);
        Assert.NotNull(shot.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(20, shot.transform.position.y);
        // Eight frames for the fade and the scene change.
        Host.Frame(8);
        Assert.Equal("LevelEditorMenu", Application.loadedLevelName);
        // Restart wipes Globals, so finding the 'A' after LoadUserLevels shows the level was saved
        // to PlayerPrefs.
        Restart();
        Globals.LoadUserLevels();
        Assert.Equal('A', Saved(1035));
        Assert.Equal(1440, Thumbnail().sprite.texture.width);
    }

    [Fact]
    public void ThumbnailIsTakenOnlyInTheEntranceRoomAndTheMenuImageFollowsTheSelectedLevel()
    {
        Editor();
        // Moving one room right leaves the entrance room, so leaving the editor from here writes
        // no image, yet currentlevel is set back to (10, 10).
        Click(right);
        Host.Frame(3);
        File.Delete(Png(0));
        Click(menu);
        Host.Frame(8);
        Assert.Equal(new Vector2(10, 10), Globals.currentlevel);
        Assert.False(File.Exists(Png(0)));
        // Images of widths 30 and 40 show which level's file the thumbnail loaded.
        File.WriteAllBytes(Png(0), new Texture2D(30, 20).EncodeToPNG());
        File.WriteAllBytes(Png(1), new Texture2D(40, 20).EncodeToPNG());
        SpriteRenderer sr = Thumbnail();
        Assert.Equal(30, sr.sprite.texture.width);
        Globals.currentuserlevel = 1;
        Host.Frame();
        Assert.Equal(40, sr.sprite.texture.width);
        Globals.currentuserlevel = 2; // no thumbnail yet: the error is logged and the frame goes on
        Host.Frame();
        Assert.Contains(Host.Log, l => l.StartsWith("LoadLevelImage.Update: FileNotFoundException"));
    }

    [Fact]
    public void HoveringAButtonShowsItsHelpUntilTooltipsAreTurnedOff()
    {
        Editor();
        SpriteRenderer bg = help.bg.GetComponent<SpriteRenderer>();
        // Hovering a RollToHelp fills the help block with its message and fades the panel in to
        // 0.66 alpha.
        Mouse(roll.transform.position);
        Host.Frame(5);
        Assert.Equal("undo\nthe last change", help.dt.GetText());
        Assert.Equal(0.66f, bg.color.a, 3);
        // The panel's height is 0.66 plus 1.52 for each line: 0.66 + 1.52 * 2 = 3.70.
        Assert.Equal(0.66f + 1.52f * 2, help.bg.transform.localScale.y, 3);
        // With the mouse off the button, the help fades out to zero.
        Mouse(V(0, 0));
        Host.Frame(5);
        Assert.Equal(0, bg.color.a, 3);
        // The tooltip button turns Globals.tooltip off and relabels itself.
        Click(tip);
        Assert.False(Globals.tooltip);
        Assert.Equal("Editor tooltip: off", tip.transform.GetChild(0).GetComponent<DynamicText>().GetText());
        Mouse(roll.transform.position);
        Host.Frame(5);
        // With tooltips off, hovering shows neither the panel nor the text.
        Assert.Equal(0, bg.color.a + help.dt.color.a);
    }

    [Fact]
    public void StartWarningIsShownOnlyOnce()
    {
        // The warning shows on the first load. The second load comes in the same game with no
        // Restart between, and the warning destroys itself.
        Build(() => Add<WarningCode>("Warning"));
        Host.Frame();
        Assert.NotNull(GameObject.Find("Warning"));
        Host.LoadScene("LevelEditorMenu");
        Build(() => Add<WarningCode>("Warning"));
        Host.Frame();
        Assert.Null(GameObject.Find("Warning"));
    }

    EditableText field;
    DynamicText dt;
    GameObject select;

    void Field()
    {
        // A camera, a text field holding "abc", and a 2 by 1 clickable selector at the origin that
        // points at it.
        Build(() =>
        {
            Camera();
            field = Obj("Name", null, typeof(DynamicText), typeof(EditableText)).GetComponent<EditableText>();
            (dt = field.GetComponent<DynamicText>()).text = "abc";
            select = Obj("Select", null, typeof(SpriteRenderer), typeof(TextSelectCode));
            select.GetComponent<TextSelectCode>().et = field;
            Box(select, 2, 1);
        });
    }

    [Fact]
    public void SelectedTextFieldTakesTypedKeysWithinItsLimitUntilClickedAgainOrTesting()
    {
        Field();
        // Six characters at most, three more than "abc".
        field.characterLimit = 6;
        Host.Click(select);
        Assert.True(field.listen);
        // d is typed, then two backspaces remove d and c, e is typed and the separators are
        // dropped: "abe".
        Input.inputString = "d\b\be{|}~";
        Host.Frame();
        Assert.Equal("abe", dt.GetText());
        // Only three of the six x's fit in the limit of 6.
        Input.inputString = "xxxxxx";
        Host.Frame();
        Assert.Equal("abexxx", dt.GetText());
        // Clicking the selector again stops listening; a third click starts it again.
        Host.Click(select);
        Assert.False(field.listen);
        Host.Click(select);
        Assert.True(field.listen);
        // Starting a test stops the field listening.
        Globals.testing = true;
        Host.Frame();
        Assert.False(field.listen);
    }

    [Fact]
    public void TextFieldsTakeTheTouchKeyboardAndCanStartEmpty()
    {
        Field();
        EditableTargetText target = null;
        Build(() => (target = Obj("Target", null, typeof(EditableTargetText)).GetComponent<EditableTargetText>()).dt = dt);
        // Placed at (0, 3), clear of the selector's box, so the click hits only the target.
        Box(target.gameObject, 1, 1).transform.position = new Vector2(0, 3);
        Host.Click(select);
        Click(target);
        // The keyboard opens holding the field's current text.
        Assert.Equal("abc", TouchScreenKeyboard.last.text);
        TouchScreenKeyboard.last.text = "typed";
        Host.Frame();
        Assert.Equal("typed", dt.GetText());
        // Once the keyboard is done, the field stops listening and later keyboard text is ignored.
        TouchScreenKeyboard.last.done = true;
        Host.Frame();
        TouchScreenKeyboard.last.text = "late";
        Host.Frame();
        Assert.False(field.listen);
        Assert.Equal("typed", dt.GetText());
        // With emptyatstart set, enabling the field again clears its text.
        field.emptyatstart = true;
        field.gameObject.SetActive(false);
        field.gameObject.SetActive(true);
        Host.Frame(2);
        Assert.Equal("", dt.GetText());
    }
}
