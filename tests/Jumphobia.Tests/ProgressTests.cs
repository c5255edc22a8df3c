/*
 * Checks progress and editor state that must hold across a restart: completion lists, cleared
 * progress, the music choice, deleted or renamed user levels, and the editor's undo and redo
 * stacks. Most tests build objects with Scenes helpers and click them through Host.Click. They
 * then call Restart, often followed by loading Splash so saved values are read back, before
 * asserting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    /// <summary>
    /// Makes a clickable button: an object carrying component T with a sprite and a 1 by 1 box
    /// collider at (x, 4).
    /// </summary>
    static T Button<T>(string name, float x) where T : Component
    {
        T b = Scenes.Obj(name, null, typeof(SpriteRenderer), typeof(T)).GetComponent<T>();
        b.transform.position = new Vector2(x, 4);
        Scenes.Box(b.gameObject, 1, 1);
        return b;
    }

    /// <summary>
    /// Builds six menu portals, each with four child sprites, and the Guy far away at (50, 50). It
    /// reports, for each portal, whether its third child turned black.
    /// </summary>
    static bool[] PortalsTinted()
    {
        var portals = new List<MenuPortalCode>();
        Build(() =>
        {
            Scenes.Camera();
            Scenes.Obj("Guy").transform.position = new Vector2(50, 50);
            // Kind 0 sets neither flag, 1 marks a player pack level and 2 an XL level. p1 appears
            // both as a pack level and as an XL level, to show the two lists are kept apart.
            foreach (var (level, kind) in new[] { ("l1", 0), ("p1", 1), ("p2", 1), ("x1", 2), ("x2", 2), ("p1", 2) })
            {
                MenuPortalCode p = Scenes.Add<MenuPortalCode>("Portal");
                p.levelName = level;
                p.playerPack = kind == 1;
                p.xl = kind == 2;
                for (int i = 0; i < 4; i++) Scenes.Obj("part", p.transform, typeof(SpriteRenderer));
                portals.Add(p);
            }
        });
        Host.Frame();
        return portals.Select(p => p.transform.GetChild(2).GetComponent<SpriteRenderer>().color == Color.black).ToArray();
    }

    [Fact]
    public void PortalsAreTintedFromTheirOwnListsUntilProgressIsCleared()
    {
        Globals.CompleteLevel("l1");
        Globals.CompletePPLevel("p1");
        Globals.CompleteXLLevel("x1");
        Globals.CompletePlayerLevel("7");
        Restart();
        // Only l1, pack p1 and XL x1 are tinted. p1 as an XL portal is not, because only the pack
        // list holds it.
        Assert.Equal(new[] { true, true, false, true, false, false }, PortalsTinted());
        Build(() => Button<ClearProgressButton>("Clear", 0));
        Host.Click(GameObject.Find("Clear"));
        Restart();
        // Clearing empties all three portal lists but leaves the player levels list, which still
        // holds 7.
        Assert.Equal(new bool[6], PortalsTinted());
        Assert.Equal("7", PlayerPrefs.GetString("playerlevelscomplete"));
    }

    [Fact]
    public void MusicArrowsPickTheLevelMusicThatAPlayedLevelStartsWith()
    {
        MusicCode m = null;
        SelectMusic up = null, down = null;
        Build(() =>
        {
            Scenes.Camera();
            m = Scenes.Obj("Music", null, typeof(AudioSource)).AddComponent<MusicCode>();
            m.music = new AudioClip[3];
            up = Button<SelectMusic>("Up", 3);
            up.change = 1;
            up.limit = 2;
            down = Button<SelectMusic>("Down", -3);
            down.change = -1;
            KeepMusicType k = Scenes.Obj("Music name", null, typeof(DynamicText)).AddComponent<KeepMusicType>();
            k.musictypes = new[] { "calm", "fast", "dark" };
        });
        // Three clicks up end at the limit 2. The up arrow then dims to alpha 0.25 while the down
        // arrow stays fully visible.
        for (int i = 0; i < 3; i++) Host.Click(up.gameObject);
        Assert.Equal("2", Globals.worldcode[1]);
        Assert.Equal("dark", Text("Music name"));
        Assert.Equal(0.25f, up.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1, down.GetComponent<SpriteRenderer>().color.a);
        Host.Click(down.gameObject);
        Assert.Equal("1", Globals.worldcode[1]);
        void Enter(string scene, bool level)
        {
            Host.LoadScene(scene);
            Build(() => Scenes.Add<ChangeMusic>("Music change").toLevelMusic = level);
            Host.Frame();
        }
        // Outside a level the music goes to type 0; entering a played level takes the chosen type
        // 1.
        Enter("LevelEditorMenu", false);
        Assert.Equal(0, m.musictype);
        Enter("PlayerLevel", true);
        Assert.Equal(1, m.musictype);
    }

    [Fact]
    public void DeletedAndRenamedLevelsStayThatWayAfterARestart()
    {
        // Sets the current user level index and clicks the T button. It then restarts and loads
        // Splash so the saved list is read back.
        void Click<T>(int level) where T : Component
        {
            Globals.currentuserlevel = level;
            Build(() =>
            {
                Scenes.Camera();
                ClickToRenameLevel r = Button<ClickToRenameLevel>("Rename", 3);
                r.entrytext = Scenes.Add<DynamicText>("Entry");
                r.entrytext.SetText("first");
                r.levellist = Scenes.Obj("List");
                Button<ClickToDeleteLevel>("Delete", -3);
            });
            Host.Click(Object.FindObjectOfType<T>().gameObject);
            Restart();
            Host.LoadScene("Splash");
            Host.Frame();
        }
        Globals.userlevels = new[] { "one|a", "two|b", "three|c" };
        // Deleting index 1 drops two|b. Renaming index 0 replaces the name before the bar with the
        // entry text and keeps the rest.
        Click<ClickToDeleteLevel>(1);
        Assert.Equal(new[] { "one|a", "three|c" }, Globals.userlevels);
        Click<ClickToRenameLevel>(0);
        Assert.Equal(new[] { "first|a", "three|c" }, Globals.userlevels);
    }

    [Fact]
    public void UndoAndRedoKeepEveryRestoredPieceAndTheRestOfTheirStacks()
    {
        UndoCode undo = null;
        RedoCode redo = null;
        Host.LoadScene("LevelEditor");
        Build(() =>
        {
            EditorCam cam = Scenes.Camera().gameObject.AddComponent<EditorCam>();
            cam.enabled = false;
            cam.selector = Scenes.Obj("Selector", null, typeof(SpriteRenderer)).AddComponent<Selector>();
            Scenes.Add<GuyCode>("Guy").enabled = false;
            Scenes.Sounds();
            undo = Button<UndoCode>("Undo", -8);
            redo = Button<RedoCode>("Redo", 8);
            undo.block = redo.block = Scenes.BlockPrefab();
            undo.redo = redo;
            redo.undo = undo;
            ReferenceHolder h = Scenes.Add<ReferenceHolder>("ReferenceHolder");
            h.undo = undo.gameObject;
            h.redo = redo.gameObject;
        });
        Globals.playing = false;
        void Push(System.Collections.Stack actions, System.Collections.Stack references, string action, string name)
        {
            actions.Push(action);
            references.Push(name);
        }
        // Each stack pairs an action string with the name of the piece it made. The two undos pop
        // m1 and then s1, so both exist, and each undo pushes onto redo. Redo then holds m2, s2,
        // m1, s1 from bottom to top.
        Push(undo.actions, undo.references, "AddSignpostPiece|-3.2|0|hello", "s1");
        Push(undo.actions, undo.references, "AddMovingPiece|37|3.2|0|0.64|0", "m1");
        Push(redo.actions, redo.references, "AddMovingPiece|18|-3.2|-2|0.96|0", "m2");
        Push(redo.actions, redo.references, "AddSignpostPiece|3.2|-2|hi", "s2");
        Host.Click(undo.gameObject);
        Host.Click(undo.gameObject);
        Assert.NotNull(GameObject.Find("m1"));
        Assert.NotNull(GameObject.Find("s1"));
        // The four redos pop s1 and m1, removing them, then s2 and m2, adding them. Each redo goes
        // onto undo, which then lists m2, s2, m1, s1 from the top, and redo ends empty.
        for (int i = 0; i < 4; i++) Host.Click(redo.gameObject);
        Assert.Null(GameObject.Find("m1"));
        Assert.Null(GameObject.Find("s1"));
        Assert.Equal(18, GameObject.Find("m2").GetComponent<BlockCode>().type);
        Assert.Equal("hi", ((SignpostCode)GameObject.Find("s2").GetComponentInChildren(typeof(SignpostCode))).message);
        Assert.Equal(new object[] { "m2", "s2", "m1", "s1" }, undo.references.ToArray());
        Assert.Empty(redo.actions);
    }
}
