using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest, IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the server is already running when
    /// its Url is read.
    /// </summary>
    readonly LevelServer server = new LevelServer().Start();

    public OnlineTests()
    {
        WWW.baseUrl = server.Url;
        // PlayerLevel is built in code by PlayerLevelScene, and every other scene goes through
        // Scenes.Load.
        Host.SceneLoaded = s => { if (s == "PlayerLevel") PlayerLevelScene(); else Scenes.Load(s); };
    }

    /// <summary>
    /// Explicit implementation, so disposing through the interface stops the server first and then
    /// runs the inherited Dispose.
    /// </summary>
    void IDisposable.Dispose() { server.Dispose(); Dispose(); }

    /// <summary>Runs frames until the condition holds (requests finish on other threads), at most 10 seconds.</summary>
    static void Until(Func<bool> done)
    {
        // Sleeping 1 ms between frames gives the request threads time to finish. The final assert
        // turns a timeout into a failure.
        for (var sw = Stopwatch.StartNew(); !done() && sw.ElapsedMilliseconds < 10000; Thread.Sleep(1)) Host.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// Stores a level on the server and returns the id the server gives it. Data defaults to the
    /// name plus "|1", so the name is the first field of the level string.
    /// </summary>
    int Put(string creator, string name, double rating = 0, int votes = 0, double difficulty = 0, int plays = 0, string data = null) =>
        server.Add(new Level { Creator = creator, Data = data ?? name + "|1", Rating = rating, Votes = votes, Difficulty = difficulty, Plays = plays });

    static string Tut(string name)
    {
        // Takes the tutorial's data and puts the given name in front of its first '|'. For
        // example, Tut("Beta") is "Beta" followed by the tutorial text from that '|' onward.
        string t = ((TextAsset)Resources.Load("Levels/tutoriallevel")).text;
        return name + t.Substring(t.IndexOf('|'));
    }

    /// <summary>Gives the script's empty object fields children: dialogs (hidden unless shown), texts and sprites.</summary>
    static T Fill<T>(T m, bool shown = false) where T : MonoBehaviour
    {
        // Only public instance fields declared on T itself are filled, and only those still null,
        // so fields set before Fill are kept.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            if (f.GetValue(m) != null) continue;
            // A GameObject field becomes a child that is hidden unless shown is true. A text or
            // sprite field gets a child with a DynamicText plus the field's type, and Distinct
            // avoids adding DynamicText twice when that is the field type.
            if (t == typeof(GameObject)) { GameObject o = Scenes.Obj(f.Name, m.transform); o.SetActive(shown); f.SetValue(m, o); }
            else if (t == typeof(DynamicText) || t == typeof(LoginText) || t == typeof(TextMeshPro) || t == typeof(SpriteRenderer))
                f.SetValue(m, Scenes.Obj(f.Name, m.transform, new[] { typeof(DynamicText), t }.Distinct().ToArray()).GetComponent(t));
        }
        return m;
    }

    /// <summary>A clickable button (inside a dialog) holding the script.</summary>
    static T Rig<T>(string name, float x, float y = -3) where T : MonoBehaviour
    {
        T m = null;
        Build(() =>
        {
            // Each button sits in its own "<name> dialog" parent, so a script that hides its
            // dialog can be checked through transform.parent.
            GameObject g = Scenes.Panel(name, Scenes.Obj(name + " dialog").transform);
            g.AddComponent<DynamicText>();
            Scenes.Box(g, 1, 1);
            g.transform.position = new Vector3(x, y, -5);
            // Fill runs after the script is added, so the new children go under the button.
            m = Fill(g.AddComponent<T>());
        });
        return m;
    }

    static void Click(Component c) => Host.Click(c.gameObject);

    /// <summary>The player-levels menu: the camera's list, its row prefab, page buttons and the loader.</summary>
    static PopulateListCode List(bool mod = false)
    {
        PopulateListCode list = null;
        Build(() =>
        {
            list = Scenes.Camera().gameObject.AddComponent<PopulateListCode>();
            // mod picks which row script the prefab gets, so it always matches the list's own mod
            // flag.
            list.mod = mod;
            list.scrollmenu = Scenes.Obj("scroll");
            list.loading = Scenes.Obj("loading");
            list.xlonly = Scenes.Obj("xlonly");
            list.xlonly.SetActive(false);
            // Rows and pagers are prefabs, so what appears in the scene are clones, found by names
            // such as "next(Clone)".
            GameObject e = list.listentry = Host.Prefab(Scenes.Obj("entry"));
            Scenes.Box(e, 6, 0.5f);
            // Row children are filled active, so the checkmark and padlock checks see only what
            // the row script sets.
            if (mod) Fill(e.AddComponent<ModListEntryCode>(), true); else Fill(e.AddComponent<ListEntryCode>(), true);
            list.nextbutton = Pager("next", 10);
            list.prevbutton = Pager("prev", -10);
            // The PlayerLevel transition is inactive and sits under "loader", so a row click's
            // activation can be read from loader's first child.
            Scenes.Transition("PlayerLevel", false).transform.parent = Scenes.Obj("loader").transform;
        });
        return list;
    }

    static GameObject Pager(string name, int offset)
    {
        GameObject p = Host.Prefab(Scenes.Obj(name));
        Scenes.Box(p, 1, 0.3f);
        p.AddComponent<ClickToPage>().offset = offset;
        return p;
    }

    /// <summary>
    /// Rows are the active objects holding either row script, sorted top to bottom by y, so Names
    /// lists them in on-screen order.
    /// </summary>
    static GameObject[] Rows() => Host.ActiveObjects().Where(g => g.GetComponent<ListEntryCode>() != null || g.GetComponent<ModListEntryCode>() != null)
        .OrderByDescending(g => g.transform.position.y).ToArray();

    /// <summary>
    /// Normal rows expose a TextMeshPro name and moderator rows a DynamicText, so each kind is read
    /// its own way.
    /// </summary>
    static string Names() => string.Join(",", Rows().Select(g => g.GetComponent<ListEntryCode>()?.nametext.text ?? g.GetComponent<ModListEntryCode>().nametext.GetText()));

    /// <summary>A player level: the room, the Guy, its loader and the finish screen (stars, next, skip, menu).</summary>
    static void PlayerLevelScene()
    {
        // The Guy's ClickToChangeLevel serves as the level loader. The stars and the next, skip
        // and menu buttons are Rigs at fixed positions so Click can hit them.
        Scenes.Room();
        GuyCode guy = Scenes.Guy(Scenes.BlockPrefab());
        LoadPlayerLevel load = Scenes.Add<LoadPlayerLevel>("LoadPlayerLevel");
        load.loader = guy.GetComponent<ClickToChangeLevel>();
        load.guy = guy.gameObject;
        PlayerLevelNameIntro intro = Rig<PlayerLevelNameIntro>("intro", 8, 4);
        // Two rating stars worth 4 and 5, and one difficulty star worth 2. Rate clicks rate4 and
        // hard2.
        foreach (var (name, value, x) in new[] { ("rate4", 4, -4f), ("rate5", 5, -2f), ("hard2", 2, 0f) })
        {
            StarCode s = Rig<StarCode>(name, x, 3);
            s.starValue = value;
            s.difficulty = name == "hard2";
            s.onsprite = new Sprite();
            s.offsprite = new Sprite();
        }
        ClickToNextLevel next = Rig<ClickToNextLevel>("next", -4);
        next.loader = load;
        next.nameintro = intro;
        next.splash = next.transform.parent.gameObject; // the finish splash's buttons, shown by the portal
        next.splash.transform.parent = Scenes.Obj("FinishSplash").transform;
        next.splash.SetActive(false);
        ClickToSkip skip = Rig<ClickToSkip>("skip", 0);
        (skip.guy, skip.loader, skip.nameintro) = (guy, load, intro);
        Rig<ClickToPlayerLevelMenu>("menu", 4);
    }

    /// <summary>Playing level b, reached from the list in recent order, with level a listed after it.</summary>
    (int a, int b) PlayingNewest()
    {
        // Both levels use tutorial data so they load as real rooms.
        int a = Put("ann", "Alpha", data: Tut("Alpha")), b = Put("bob", "Beta", data: Tut("Beta"));
        (Globals.plsort, Globals.pldifficulty, Globals.plid, Globals.playerlevelid) = ("recent", "6", b + "", b);
        Globals.worldcode = Tut("Beta").Split('|');
        Host.LoadScene("PlayerLevel");
        // Beta's play count reaching 1 confirms that the level load reached the server.
        Until(() => server.Levels[b].Plays == 1);
        return (a, b);
    }

    /// <summary>The Guy walks into a portal: the level is finished and the splash with the Next button shows.</summary>
    static GameObject Finish()
    {
        Until(() => !Globals.firstroom); // the Guy stands at the entrance
        GameObject guy = GameObject.Find("Guy"), portal = null;
        // A PortalCode object is dropped on the Guy's position and removed after 8 frames. By then
        // the Guy must be hidden.
        Build(() => (portal = Scenes.Obj("Portal", null, typeof(PortalCode))).transform.position = guy.transform.position);
        Host.Frame(8);
        UnityEngine.Object.Destroy(portal);
        Assert.False(guy.activeSelf);
        return guy;
    }

    void Rate()
    {
        // Gives a rating of 4 and a difficulty of 2 by clicking those stars.
        Click(Find<StarCode>("rate4"));
        Click(Find<StarCode>("hard2"));
    }

    [Fact]
    public void ListShowsARowPerLevelWithItsFigures()
    {
        Globals.xl = false;
        // Alpha has rating 4.5, 2 votes, difficulty 3 and 4 plays. It is completed locally, so its
        // row shows the checkmark.
        int a = Put("ann", "Alpha", 4.5, 2, 3, 4);
        // Beta has 3 plays and no votes, and its row shows the padlock instead of the checkmark.
        Put("bob", "Beta", plays: 3, data: "Beta|1|r~j");
        Globals.CompletePlayerLevel(a + "");
        PopulateListCode list = List();
        Until(() => Names() == "Beta,Alpha");
        string Row(ListEntryCode r) => string.Join(";", r.creatortext.text, r.ratingtext.text, r.votestext.text, r.difficultytext.text,
            r.completiontext.text, r.checkmark.activeSelf, r.padlock.activeSelf);
        var rows = Rows().Select(g => Row(g.GetComponent<ListEntryCode>())).ToArray();
        Assert.Equal(new[] { "bob;0.00;0 votes;?;0% completion rate;False;True", "ann;4.50;2 votes;medium;50% completion rate;True;False" }, rows);
        Assert.False(list.loading.activeSelf);
        // Two rows fit on one page, so no next-page button is cloned.
        Assert.Null(GameObject.Find("next(Clone)"));
    }

    [Fact]
    public void SortChoicesAndTopPicksRequestTheListInTheirOrderAndFilters()
    {
        // These values decide the expected orders below: plays of 9, 5 and 1 for most played, and
        // ratings of 4.5, 4 and 2 for highest rated.
        Put("ann", "Alpha", 4.5, 1, 2, 1);
        Put("bob", "Beta", 2, 1, 3, 9);
        Put("cat", "Gamma", 4, 1, 5, 5);
        PopulateListCode list = List();
        SortChoiceCode Chooser(bool sortby, float y, params string[] words)
        {
            SortChoiceCode c = Scenes.Add<SortChoiceCode>("chooser");
            (c.sortby, c.list, c.originalbutton, c.title) = (sortby, list, Scenes.Obj("button"), Scenes.Add<TextMeshPro>("title"));
            c.originalbuttontext = Scenes.Add<DynamicText>("buttontext", c.originalbutton.transform);
            // Option words are spaced 4 units apart on their own row, so the mouse position set by
            // Choose lands on exactly one word.
            c.options = words.Select((w, i) => { DynamicText t = Scenes.Add<DynamicText>(w); t.text = w; t.transform.position = new Vector3(4 * i, y); return t.gameObject; }).ToArray();
            // Choosers start inactive. Choose activates one only after placing the mouse.
            c.gameObject.SetActive(false);
            return c;
        }
        SortChoiceCode order = null, difficulty = null;
        ClickToTopPicks top = null;
        Build(() =>
        {
            order = Chooser(true, 6, "most recent", "most played", "highest rated");
            difficulty = Chooser(false, 8, "easy", "expert", "any");
            top = Scenes.Add<ClickToTopPicks>("top");
            top.list = list;
            Scenes.Box(top.gameObject, 1, 1).transform.position = new Vector3(8, 0, -5);
        });
        Until(() => Names() == "Gamma,Beta,Alpha");
        void Choose(SortChoiceCode c, string word, string names)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(word).transform.position);
            c.gameObject.SetActive(true);
            Until(() => Names() == names);
            Assert.Equal(word, c.originalbuttontext.GetText());
        }
        Choose(order, "most played", "Beta,Gamma,Alpha");
        Choose(order, "highest rated", "Alpha,Gamma,Beta");
        Click(top);
        // Top picks drops Beta, rated 2, and the expert filter then leaves only Gamma. The final
        // globals show that top picks set a minimum rating of "4" and that expert maps to
        // difficulty "5".
        Until(() => Names() == "Alpha,Gamma");
        Choose(difficulty, "expert", "Gamma");
        Assert.Equal(("rating", "5", "4"), (Globals.plsort, Globals.pldifficulty, Globals.plminrating));
    }

    [Fact]
    public void NextPageButtonRequestsTheNextTenLevels()
    {
        // With twelve levels, newest first, the first page holds L12 down to L3 (ten rows) and the
        // next page holds L2 and L1.
        for (int i = 1; i <= 12; i++) Put("ann", "L" + i);
        List();
        Until(() => Names() == string.Join(",", Enumerable.Range(3, 10).Reverse().Select(i => "L" + i)));
        // The first page has no previous button, and the last page has no next button.
        Assert.Null(GameObject.Find("prev(Clone)"));
        Host.Click(GameObject.Find("next(Clone)"));
        Until(() => Names() == "L2,L1");
        Assert.NotNull(GameObject.Find("prev(Clone)"));
        Assert.Null(GameObject.Find("next(Clone)"));
    }

    [Fact]
    public void CreatorButtonGoBackAndSearchWordsRequestTheirOwnLists()
    {
        Put("ann", "Red Castle");
        Put("bob", "Blue Castle", plays: 5);
        Put("bob", "Red Sea");
        PopulateListCode list = List();
        GameObject user = null, sorters = null;
        TextMeshPro title = null;
        ClickToGoBack back = null;
        Build(() =>
        {
            title = Scenes.Obj("title", null, typeof(PlayerLevelsTitle), typeof(TextMeshPro)).GetComponent<TextMeshPro>();
            user = Scenes.Obj("user", null, typeof(ClickForUserLevels));
            Scenes.Add<TextMeshPro>("creator", user.transform).text = "bob";
            Scenes.Box(user, 1, 1).transform.position = new Vector3(8, 0, -5);
            SortBar bar = Scenes.Add<SortBar>("sortbar");
            bar.sorters = sorters = Scenes.Obj("sorters");
            back = Scenes.Add<ClickToGoBack>("back");
            (back.sorters, back.title, bar.backbtn) = (sorters, title, back.gameObject);
            Scenes.Box(back.gameObject, 1, 1).transform.position = new Vector3(8, 2, -5);
            back.gameObject.SetActive(false);
            Scenes.Obj("search", null, typeof(DynamicText), typeof(PressEnterToSearch)).GetComponent<PressEnterToSearch>().list = list;
        });
        Until(() => Names() == "Red Sea,Blue Castle,Red Castle");
        Host.Click(user);
        Until(() => Names() == "Blue Castle,Red Sea");
        // The creator button shows only bob's levels, retitles the list, hides the sorters and
        // shows the back button. Back undoes all of this.
        Assert.Equal(("bob's levels", false, true), (title.text, sorters.activeSelf, back.gameObject.activeSelf));
        Click(back);
        Until(() => Names() == "Red Sea,Blue Castle,Red Castle");
        Assert.Equal(("Player made levels", true, false), (title.text, sorters.activeSelf, back.gameObject.activeSelf));
        // The search ignores case and word order: "castle RED" matches only Red Castle, since Red
        // Sea lacks castle and Blue Castle lacks red.
        Find<DynamicText>("search").SetText("castle RED");
        Input.SetKey(KeyCode.Return, true);
        Until(() => Names() == "Red Castle");
        Assert.Equal("Searching for \"castle RED\"", title.text);
        // Releasing Return for a frame separates the two searches.
        Input.SetKey(KeyCode.Return, false);
        Host.Frame();
        Find<DynamicText>("search").SetText("red|sea");
        Input.SetKey(KeyCode.Return, true);
        // The search words, '|' included, are kept in previousSearchData after a "search|" prefix.
        Until(() => Globals.previousSearchData.StartsWith("search|red|sea|"));
        Host.LoadScene("PlayerLevels"); // the list opened again takes up the last search
        list = List();
        Host.Frame();
        Assert.Equal(("search", "red|sea"), (list.sorttype, list.extras));
        // A '|' in the search words must not leave an exception anywhere in the log.
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void ClickingARowLoadsItsLevelAndThePlayIsCounted()
    {
        Globals.xl = false;
        int t = Put("ann", "Tutorial", data: Tut("Tutorial").Replace("[0", "[m")); // an XL piece (type 44) beside the entrance
        Put("bob", "Locked", data: "Locked|r~j");
        PopulateListCode list = List();
        Until(() => Names() == "Locked,Tutorial");
        // The top row, Locked, is clicked with xl off: the xlonly notice shows and the loader
        // stays inactive.
        Host.Click(Rows()[0]);
        Assert.True(list.xlonly.activeSelf);
        Assert.False(GameObject.Find("loader").transform.GetChild(0).gameObject.activeSelf);
        Globals.xl = true; // the XL pack opens levels that hold XL pieces
        Host.Click(Rows()[1]);
        // The click fills these globals before the load: the name from the level data, the id, the
        // creator and the play count as shown, "0".
        Assert.Equal(("Tutorial", t, "ann", "0"), (Globals.worldcode[0], Globals.playerlevelid, Globals.plusername, Globals.plplays));
        Until(() => Application.loadedLevelName == "PlayerLevel" && server.Levels[t].Plays == 1 && Text("Level text") == "Tutorial");
        // Block type 44 has its inner child 44 active, so the XL piece is drawn.
        Assert.Contains(Host.ActiveObjects(), g => g.GetComponent<BlockCode>() is BlockCode b && b.type == 44 && b.inner.transform.GetChild(44).gameObject.activeSelf);
    }

    [Fact]
    public void RatingThenNextLevelVotesAndPlaysTheNextUntilNoneIsLeft()
    {
        var (a, b) = PlayingNewest();
        GameObject guy = Finish();
        Rate();
        // Rating 4 and difficulty 2 are held in Globals until a button sends them.
        Assert.Equal((4, 2), (Globals.playerlevelrating, Globals.playerleveldifficulty));
        Assert.Same(Find<StarCode>("rate4").onsprite, Find<SpriteRenderer>("rate4").sprite);
        Assert.Same(Find<StarCode>("rate5").offsprite, Find<SpriteRenderer>("rate5").sprite);
        ClickToNextLevel next = Find<ClickToNextLevel>("next");
        // no frame runs until the vote is in: were the next level asked for at once, both answers would come in one frame
        Input.mousePosition = Camera.main.WorldToScreenPoint(next.transform.position);
        Input.SetMouseButton(0, true);
        Host.Frame();
        // Waits on the server alone until the vote is stored, then 100 ms more so its answer is
        // back before the release frame.
        for (var sw = Stopwatch.StartNew(); server.Levels[b].Votes == 0 && sw.ElapsedMilliseconds < 10000; ) Thread.Sleep(1);
        Thread.Sleep(100);
        Input.SetMouseButton(0, false);
        Until(() => Globals.PlayerLevelIsComplete(b + "") && Globals.plid == a + "" && server.Levels[a].Plays == 1);
        Assert.Equal((4.0, 2.0, 1), (server.Levels[b].Rating, server.Levels[b].Difficulty, server.Levels[b].Votes));
        // Alpha is now loaded: the splash and transition are hidden and the Guy is back.
        Assert.Equal(("Alpha", false, false, true), (Globals.worldcode[0], next.splash.activeSelf, next.trans.activeSelf, guy.activeSelf));
        Finish();
        Rate();
        Click(next);
        // After Alpha there is no later level, so next starts its transition.
        Until(() => next.trans.activeSelf);
        Until(() => Globals.PlayerLevelIsComplete(a + ""));
        Assert.Equal(1, server.Levels[a].Votes);
        next.trans.SetActive(false);
        server.Dispose(); // no answer: back to the menu as when no level is left
        Rate();
        Click(next);
        Until(() => next.trans.activeSelf);
    }

    [Fact]
    public void SkipPlaysTheNextLevelAndTheMenuButtonVotesOnceRated()
    {
        var (a, b) = PlayingNewest();
        ClickToSkip skip = Find<ClickToSkip>("skip");
        // Skip loads Alpha without voting on Beta, so Beta keeps 0 votes.
        Click(skip);
        Until(() => Globals.plid == a + "" && server.Levels[a].Plays == 1 && !skip.loading.activeSelf);
        Assert.Equal(("Alpha", 0), (Globals.worldcode[0], server.Levels[b].Votes));
        ClickToPlayerLevelMenu menu = Find<ClickToPlayerLevelMenu>("menu");
        Click(menu);
        // Without a rating, the menu button does not start its transition within 5 frames.
        Host.Frame(5);
        Assert.False(menu.trans.activeSelf);
        Rate();
        Click(menu);
        Until(() => menu.trans.activeSelf);
        // Once rated, the menu button sends Alpha's vote and marks it complete.
        Assert.Equal((1, 4.0), (server.Levels[a].Votes, server.Levels[a].Rating));
        Assert.True(Globals.PlayerLevelIsComplete(a + ""));
    }

    [Fact]
    public void RegisterExplainsEachRefusalAndLogsInOnSuccess()
    {
        Build(() => Scenes.Camera());
        ClickToRegister reg = Rig<ClickToRegister>("register", 0);
        Host.Frame();
        void Try(string name, string pw, string pw2, Func<bool> done)
        {
            (reg.username.text, reg.password.text, reg.password2.text) = (name, pw, pw2);
            Click(reg);
            Until(done);
        }
        // An empty name and mismatched passwords are refused before any account is stored.
        Try("", "a", "a", () => reg.messagetext.GetText() == "Please enter a username");
        Try("Bob", "pw", "px", () => reg.messagetext.GetText() == "The two passwords you\nentered do not match!");
        Assert.Empty(server.Accounts);
        // "Pw" and "pw" count as a match, and the account is stored as bob with password "pw".
        Try("Bob", "Pw", "pw", () => reg.successdialog.activeSelf);
        Assert.Equal(("You are now logged\nin as bob", "bob", "pw"), (reg.successtext.GetText(), Globals.useraccount, server.Accounts["bob"]));
        // A taken name is refused and the stored password stays as it was.
        Try("bob", "x", "x", () => reg.messagetext.GetText() == "Sorry, the username\nbob is already taken");
        Assert.Equal("pw", server.Accounts["bob"]);
    }

    [Fact]
    public void LoginChecksThePasswordAndSaysWhenTheServerIsGone()
    {
        server.Answer("/jrusersubmit.asp", new System.Collections.Generic.Dictionary<string, string> { ["username"] = "ann", ["password"] = "secret" });
        Build(() => Scenes.Camera());
        ClickToLogin login = Rig<ClickToLogin>("login", 0);
        Host.Frame();
        void Try(string name, string pw, Func<bool> done)
        {
            (login.username.text, login.password.text) = (name, pw);
            Click(login);
            Until(done);
        }
        Try("ann", "wrong", () => login.messagetext.GetText() == "Incorrect password");
        Assert.Null(Globals.useraccount);
        // "Ann" and "Secret" log in as ann.
        Try("Ann", "Secret", () => login.successdialog.activeSelf);
        Assert.Equal(("ann", "You are now logged\nin as ann"), (Globals.useraccount, login.successtext.GetText()));
        server.Dispose();
        // With the server disposed, the request fails and the connection message shows.
        Try("ann", "secret", () => login.messagetext.GetText() == "There was a problem\nconnecting to the server.\nplease try again");
    }

    [Fact]
    public void SubmitNeedsAnAccountThenStoresTheLevelAndAsksBeforeOverwriting()
    {
        Build(() => Scenes.Camera());
        ClickToSubmit gate = Rig<ClickToSubmit>("submit", -4);
        // Without an account, submitting opens the create-account dialog. With one, it asks to
        // test the level first.
        Click(gate);
        Assert.Equal((true, false), (gate.createaccountdialog.activeSelf, gate.testfirstdialog.activeSelf));
        Globals.useraccount = "ann";
        Click(gate);
        Assert.True(gate.testfirstdialog.activeSelf);
        // The level sent is userlevels[0], and the id the server gives it is kept in
        // userlevelsids[0].
        Globals.userlevels = new[] { Tut("Mine") };
        ClickToSendSubmission send = Rig<ClickToSendSubmission>("send", 0), overwrite = Rig<ClickToSendSubmission>("overwrite", 4);
        overwrite.overwrite = true;
        Click(send);
        Until(() => send.messagedialog.activeSelf);
        int id = Globals.userlevelsids[0];
        Assert.Equal(("ann", Tut("Mine")), (server.Levels[id].Creator, server.Levels[id].Data));
        Assert.StartsWith("Your level has been submitted.", send.message.GetText());
        // A successful send hides the send button's dialog, so it is shown again before sending
        // once more.
        Assert.False(send.transform.parent.gameObject.activeSelf);
        send.transform.parent.gameObject.SetActive(true);
        Globals.userlevels[0] = Tut("Mine2");
        Click(send);
        // Sending a level that already has an id asks before overwriting and leaves the stored
        // data unchanged.
        Until(() => send.overwriteDialog.activeSelf);
        Assert.Equal(Tut("Mine"), server.Levels[id].Data);
        Click(overwrite);
        Until(() => overwrite.messagedialog.activeSelf);
        // Overwrite keeps the same id and the level count, replacing only the data.
        Assert.Equal((id, 1, Tut("Mine2")), (Globals.userlevelsids[0], server.Levels.Count, server.Levels[id].Data));
        server.Dispose();
        send.transform.parent.gameObject.SetActive(true);
        send.messagedialog.SetActive(false);
        Click(send);
        Until(() => send.messagedialog.activeSelf);
        // A failed send keeps the stored id in place.
        Assert.Equal(("There was a problem\nconnecting to the server.\nplease try again", id), (send.message.GetText(), Globals.userlevelsids[0]));
    }

    [Fact]
    public void ModeratorRowDeletesItsLevelAndTheListComesBackWithoutIt()
    {
        int a = Put("ann", "Alpha");
        Put("bob", "Beta");
        List(mod: true);
        Until(() => Names() == "Beta,Alpha");
        // Clicking the top moderator row, Beta, deletes that level, and the list is fetched again.
        Host.Click(Rows()[0]);
        Until(() => Names() == "Alpha");
        Assert.Equal(new[] { a }, server.Levels.Keys);
    }

    [Fact]
    public void MessageOfTheDayShowsItsLinesOrGivesWayToTheAd()
    {
        (server.Title, server.Message) = ("News", "line one~line two");
        // The '~' separators become line breaks, and each line ends with one.
        GetMessage shown = Rig<GetMessage>("message", 0);
        Until(() => shown.title.GetText() == "News");
        Assert.Equal("line one\nline two\n", shown.message.GetText());
        Assert.False(shown.mainad.activeSelf);
        // While the message shows, the main ad stays hidden. Once the server is gone, the new
        // message object hides itself and the ad shows.
        server.Dispose();
        GetMessage gone = Rig<GetMessage>("gone", 4);
        Until(() => !gone.gameObject.activeSelf);
        Assert.True(gone.mainad.activeSelf);
    }
}
