/*
 * Drives the game's menu and navigation scripts through a scripted host. Each test either builds a
 * small scene by hand or loads a named one, then pushes mouse input and frames through Host and
 * checks the loaded scene name, object states and Globals. UiTest holds the shared helpers: every
 * loaded scene gets a camera, buttons and inactive transition loaders are built on demand, and
 * Press can drag between press and release so a click can be told from a scroll. Screen size,
 * full-screen and volume are process-wide statics, so Dispose puts them back before the base
 * cleanup.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Every scene gets a camera; screen, sound and full-screen settings are put back after each test.
public abstract class UiTest : GameTest, IDisposable
{
	/// <summary>
	/// Host.SceneLoaded replaces the load handler for the whole test. After Scenes.Load builds the
	/// scene, a camera is added only when none exists, because Press needs Camera.main to map world
	/// positions to screen points.
	/// </summary>
	protected UiTest() => Host.SceneLoaded = s => { Scenes.Load(s); if (!Camera.main) Scenes.Camera(); };

	/// <summary>
	/// UiTest lists IDisposable again, so the interface call lands here and not on the base method.
	/// That is why the reset runs first and then base.Dispose.
	/// </summary>
	public new void Dispose()
	{
		// Tests such as the 4:3 boot change these statics. Restoring 1920x1080, windowed, at full
		// volume keeps one test's screen shape from leaking into the next.
		Screen.width = 1920; Screen.height = 1080; Screen.fullScreen = false; AudioListener.volume = 1;
		base.Dispose();
	}

	// A button: a Panel (sprite + child text) with a 1x1 collider and the script T.
	protected static T Btn<T>(float x = 0, float y = 0) where T : Component
	{
		// The object is named after the script type, so Find can reach it by that name.
		GameObject g = Scenes.Panel(typeof(T).Name);
		g.transform.position = new Vector3(x, y, 0);
		Scenes.Box(g, 1, 1);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// The false leaves the TransitionToScene inactive. Scripts under test hold the returned
	/// GameObject and activate it when clicked, and tests read that back as activeSelf.
	/// </summary>
	protected static GameObject Loader(string scene = "Game") => Scenes.Transition(scene, false).gameObject;

	// Presses over the object, moves the mouse up by dy pixels and releases.
	protected static void Press(Component c, float dy = 0)
	{
		// The mouse starts over the object's centre on screen, so the 1x1 box from Btn receives
		// the press.
		Input.mousePosition = Camera.main.WorldToScreenPoint(c.transform.position);
		Input.SetMouseButton(0, true);
		// One frame with the button held lets scripts see the press. The drag is applied only
		// after that frame, so the release lands dy pixels away, which drag-aware buttons treat as
		// a scroll rather than a click.
		Host.Frame();
		Input.mousePosition += new Vector3(0, dy, 0);
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	protected static void Until(string scene)
	{
		// Waits up to 300 frames for loads and fades to reach the scene, then asserts. A wrong
		// redirect therefore fails and reports the scene actually loaded, instead of hanging.
		for (int i = 0; i < 300 && Application.loadedLevelName != scene; i++) Host.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>
	/// Reads the DynamicText on the first child, which is where a Panel keeps its text.
	/// </summary>
	protected static string Label(Component c) => c.transform.GetChild(0).GetComponent<DynamicText>().GetText();
	/// <summary>
	/// Relies on UnityEngine.Object's implicit bool conversion, which turns false once the object
	/// is destroyed, so destruction can be asserted on a held reference.
	/// </summary>
	protected static bool Alive(UnityEngine.Object o) => o;
}

public class NavigationTests : UiTest
{
	[Fact]
	public void FirstBootGoesFromPreSplashToTheTutorial()
	{
		Globals.leveltoload = "level1"; // not its start value, so the boot's own choice shows
		Host.LoadScene("PreSplash");
		// After one frame PreSplash has already moved on to Splash.
		Host.Frame();
		Assert.Equal("Splash", Application.loadedLevelName);
		StartCode start = Find<StartCode>("Start");
		// The loader must still be off after 179 frames and on after frame 180, which pins the
		// splash length exactly.
		Host.Frame(179);
		Assert.False(start.loader.activeSelf);
		Host.Frame();
		// is43 stays false at 1920x1080. The next test's 1024x768 is what sets it.
		Assert.True(start.loader.activeSelf && Globals.firstroom && Globals.frommenu && !Globals.is43);
		Assert.Equal("LoadFirstLevel", start.loader.GetComponent<TransitionToScene>().levelToLoad);
		Assert.Equal("tutoriallevel", Globals.leveltoload);
		// The boot passes through the LoadFirstLevel scene before Game, and then Level text shows
		// the tutorial's name.
		Until("LoadFirstLevel");
		Until("Game");
		Host.Frame(3);
		Assert.Equal("Tutorial", Text("Level text"));
	}

	[Fact]
	public void BootWithSavedProgressReadsItAndGoesToTheMenu()
	{
		// As the expected arrays below show, the user level lists are split on '≥' and the other
		// lists on '|'.
		foreach (var (k, v) in new[] { ("levelscomplete", "level1|level2"), ("pplevelscomplete", "pp1"), ("xllevelscomplete", "xl1"), ("playerlevelscomplete", "77"), ("userlevels", "mine≥yours"), ("userlevelsids", "5≥9") })
			PlayerPrefs.SetString(k, v);
		// 1024/768 is exactly 4:3, so Globals.is43 must turn true.
		Screen.width = 1024; Screen.height = 768;
		Host.LoadScene("Splash");
		Until("Menu");
		Assert.Equal(new[] { "level1", "level2" }, Globals.levelscomplete);
		Assert.Equal(new[] { "pp1", "xl1", "77" }, new[] { Globals.pplevelscomplete.Single(), Globals.xllevelscomplete.Single(), Globals.playerlevelscomplete.Single() });
		Assert.Equal(new[] { "mine", "yours" }, Globals.userlevels);
		// Take(2) compares only the leading two ids, so any further slots in userlevelsids go
		// unchecked.
		Assert.Equal(new[] { 5, 9 }, Globals.userlevelsids.Take(2));
		Assert.True(Globals.is43);
	}

	[Fact]
	public void ClickToMenuFadesToTheLevelSelectAndTheFadeOutlivesTheLoad()
	{
		// Build runs the setup lambda. The button and its parts are captured into locals so the
		// test can reach them afterwards.
		ClickToMenu m = null;
		Build(() =>
		{
			Scenes.Camera();
			m = Btn<ClickToMenu>();
			m.sr = m.GetComponent<SpriteRenderer>();
			m.guy = Scenes.Add<GuyCode>("Guy");
			// A disabled MonoBehaviour gets no Update, so the Guy stays where it is placed, 2
			// units right, while ClickToMenu uses it.
			m.guy.enabled = false;
			m.guy.transform.position = new Vector3(2, 0, 0);
			m.transition = Loader("LevelSelect");
		});
		Host.Frame();
		// After one frame the button sprite has an alpha of 1/6, checked to four decimals.
		Assert.Equal(1 / 6f, m.sr.color.a, 4);
		// The fade object is kept in a local so the checks after the load follow that same object.
		GameObject fade = m.transition;
		Press(m);
		Assert.True(fade.activeSelf);
		// On the release frame the fade is active but still nearly transparent.
		Assert.InRange(fade.GetComponent<SpriteRenderer>().color.a, 0.05f, 0.15f);
		Until("LevelSelect");
		// The fade is still alive after the scene change and is destroyed within the next 30
		// frames.
		Assert.True(Alive(fade));
		Host.Frame(30);
		Assert.False(Alive(fade));
	}

	[Fact]
	public void TransitionRedirectsPacksXlTheExpertEndAndTheFreeVersion()
	{
		// Loaded scenes get only a bare camera, without their built contents, so only the
		// transition's redirect logic runs.
		Host.SceneLoaded = _ => Scenes.Camera();
		// Loads the source scene and starts an active transition there to the requested scene. It
		// returns the scene that is loaded 25 frames later, so a redirect that depends on the
		// source scene or on Globals shows up in the result.
		string Fade(string from, string to)
		{
			Host.LoadScene(from);
			Build(() => Scenes.Transition(to));
			Host.Frame(25);
			return Application.loadedLevelName;
		}
		Globals.pp = true;
		Assert.Equal("PlayerPackLevelSelect", Fade("Menu", "LevelSelect"));
		Globals.pp = false;
		Globals.currentlyPlayingXL = true;
		// Leaving Game for LevelSelect while playing XL goes to XLLevelSelect and also clears
		// currentlyPlayingXL.
		Assert.Equal("XLLevelSelect", Fade("Game", "LevelSelect"));
		Assert.False(Globals.currentlyPlayingXL);
		Globals.leveltoload = "expert";
		// With leveltoload "expert", 21 entries in levelscomplete send the fade to Congratulations
		// and clear leveltoload. With 20 entries and the free flag, it goes to FullVersionAdvert
		// instead.
		Globals.levelscomplete = new string[21];
		Assert.Equal("Congratulations", Fade("Game", "LevelSelect"));
		Assert.Equal("", Globals.leveltoload);
		Globals.leveltoload = "expert";
		Globals.levelscomplete = new string[20];
		Globals.free = true;
		Assert.Equal("FullVersionAdvert", Fade("Game", "LevelSelect"));
		// Going from LevelSelect to Menu is not redirected, even with free still set.
		Assert.Equal("Menu", Fade("LevelSelect", "Menu"));
	}

	[Fact]
	public void SceneButtonsLoadTheirSceneUnlessTheMouseWasDragged()
	{
		// Each click starts from a freshly loaded Start scene. The scene loaded one frame after
		// the release is the button's target, or Start if nothing loaded.
		string Click<T>(Action<T> set = null, float dy = 0) where T : Component
		{
			Host.LoadScene("Start");
			T b = null;
			Build(() => b = Btn<T>());
			set?.Invoke(b);
			Press(b, dy);
			Host.Frame();
			return Application.loadedLevelName;
		}
		Assert.Equal("Credits", Click<ClickToScene>(b => b.scene = "Credits"));
		Assert.Equal("Options", Click<ScrollMenuClickToScene>(b => b.sceneName = "Options"));
		// A 30-pixel drag cancels the scroll-menu button, and further down a downward drag cancels
		// ClickToPlayerLevels the same way.
		Assert.Equal("Start", Click<ScrollMenuClickToScene>(b => b.sceneName = "Options", 30));
		Assert.Equal("LevelSelect", Click<ClickToContinue>());
		Assert.Equal("Menu", Click<EditorMainMenuButton>());
		Assert.Equal("PlayerLevelMenu", Click<ClickToPlayerLevels>());
		Assert.Equal("Start", Click<ClickToPlayerLevels>(null, -30));
		Globals.free = true;
		// With the free flag, ClickToPlayerLevels goes to PlayerLevelsBlock instead of
		// PlayerLevelMenu.
		Assert.Equal("PlayerLevelsBlock", Click<ClickToPlayerLevels>());
	}

	[Fact]
	public void LoaderButtonsSetTheirSceneAndLevelBeforeActivatingIt()
	{
		// This helper keeps the current scene and returns the button, because these scripts
		// configure and activate a loader rather than loading a scene directly.
		T Click<T>(Action<T> set, float dy = 0) where T : Component
		{
			T b = null;
			Build(() => { Scenes.Camera(); b = Btn<T>(); });
			set(b);
			Press(b, dy);
			return b;
		}
		ClickToLevelSelect pack = Click<ClickToLevelSelect>(b => { b.loader = Loader("LevelSelect"); b.playerPack = true; });
		// A player-pack button rewrites the loader's target from LevelSelect to
		// PlayerPackLevelSelect and sets Globals.playing.
		Assert.True(pack.loader.activeSelf && Globals.playing);
		Assert.Equal("PlayerPackLevelSelect", pack.loader.GetComponent<TransitionToScene>().levelToLoad);
		ClickToLevelSelect xl = Click<ClickToLevelSelect>(b => { b.loader = Loader("LevelSelect"); b.xl = true; });
		Assert.Equal("XLLevelSelect", xl.loader.GetComponent<TransitionToScene>().levelToLoad);
		// A 30-pixel drag leaves the loader inactive.
		Assert.False(Click<ClickToLevelSelect>(b => b.loader = Loader(), 30).loader.activeSelf);

		ClickToLevel level = Click<ClickToLevel>(b => { b.loader = Loader(); b.levelName = "level4"; });
		Assert.True(level.loader.activeSelf && Globals.firstroom);
		Assert.Equal("level4", Globals.leveltoload);

		// The minimenu starts hidden, and the first press only shows it. The second press, made
		// after a levelscomplete entry is saved, activates the loader.
		ClickToStartWeb web = Click<ClickToStartWeb>(b => { b.loader = Loader(); b.minimenu = Scenes.Obj("Minimenu"); b.minimenu.SetActive(false); });
		Assert.True(web.minimenu.activeSelf);
		Assert.False(web.loader.activeSelf);
		PlayerPrefs.SetString("levelscomplete", "level1");
		Press(web);
		Assert.True(web.loader.activeSelf);
	}

	[Fact]
	public void PlayButtonSlidesTheMenuCameraToTheNextPanelAndALeftClickBringsItBack()
	{
		// With is43 set, the camera starts at the Play button's x of 2.4 and must reach the next
		// panel at 13.2, a slide of 10.8 units.
		Globals.is43 = true;
		MenuCamera cam = null;
		PlayButton play = null;
		Build(() =>
		{
			cam = Scenes.Camera().gameObject.AddComponent<MenuCamera>();
			// A linear curve makes the position proportional to elapsed time, so fixed frame
			// counts land exactly on the end positions.
			cam.curve = AnimationCurve.Linear(0, 0, 1, 1);
			cam.loader = Loader();
			play = Btn<PlayButton>(2.4f);
		});
		Host.Frame();
		Assert.Equal(2.4f, cam.transform.position.x);
		Press(play);
		Host.Frame(19);
		Assert.Equal(13.2f, cam.transform.position.x, 3);
		// The loader must move with the camera to the same x.
		Assert.Equal(13.2f, cam.loader.transform.position.x, 3);
		// Holding the button at screen point (10, 540), at the left edge and half the 1080 height,
		// slides the camera back to 2.4 within 21 frames.
		Input.mousePosition = new Vector3(10, 540, 0);
		Input.SetMouseButton(0, true);
		Host.Frame(21);
		Assert.Equal(2.4f, cam.transform.position.x, 3);
	}

	[Fact]
	public void ClickToSlideSlidesThePanelInAndClearsTheRatingFilter()
	{
		SlideRight panel = null;
		ClickToSlide button = null;
		Build(() =>
		{
			Scenes.Camera();
			panel = Scenes.Add<SlideRight>("Panel");
			panel.curve = AnimationCurve.Linear(0, 0, 1, 1);
			button = Btn<ClickToSlide>();
			button.sc = panel;
			button.allLevels = true;
		});
		// A nonzero rating filter is set first so that the reset to "0" can be seen.
		Globals.plminrating = "3";
		Press(button);
		Assert.Equal("0", Globals.plminrating);
		// Right after the click the panel sits 0.9 of 19.2 units to the left, at -17.28, and it
		// slides to 0 within 20 frames.
		Assert.Equal(-19.2f * 0.9f, panel.transform.position.x, 3);
		Host.Frame(20);
		Assert.Equal(0, panel.transform.position.x, 3);
	}

	/// <summary>
	/// Makes four World objects and assigns them to the guy's level1..level4 fields, and to the
	/// select script's fields when one is given. It returns them in order so activeSelf can be
	/// checked.
	/// </summary>
	static GameObject[] Worlds(LevelSelectGuyCode g, LevelSelectCode s = null)
	{
		GameObject[] w = Enumerable.Range(1, 4).Select(i => Scenes.Obj("World" + i)).ToArray();
		(g.level1, g.level2, g.level3, g.level4) = (w[0], w[1], w[2], w[3]);
		if (s) (s.level1, s.level2, s.level3, s.level4) = (w[0], w[1], w[2], w[3]);
		return w;
	}

	[Fact]
	public void LevelSelectShowsTheCurrentWorldAndTheGuyWalksToTheNext()
	{
		// World 2 is current, so after the first frame only the second world object is active.
		Globals.currentworld = 2;
		GameObject[] w = null;
		LevelSelectGuyCode guy = null;
		Build(() =>
		{
			guy = Scenes.Add<LevelSelectGuyCode>("Guy");
			w = Worlds(guy, Scenes.Add<LevelSelectCode>("LevelSelect"));
		});
		Host.Frame();
		Assert.Equal(new[] { false, true, false, false }, w.Select(g => g.activeSelf));
		// An x of -9.7 is past the left edge. The guy moves to world 1 and reappears at x 9.6 on
		// the right, keeping its y.
		guy.transform.position = new Vector3(-9.7f, 1, 0);
		Host.Frame();
		Assert.Equal(new[] { true, false, false, false }, w.Select(g => g.activeSelf));
		Assert.Equal(1, Globals.currentworld);
		Assert.Equal(new Vector3(9.6f, 1, 0), guy.transform.position);
	}

	[Fact]
	public void EachScreenEdgeLeadsToItsWorldAndPacksKeepTheirOwnWorld()
	{
		// Each tuple holds the start world, the guy's position and the expected world. Right from
		// 1 goes to 2 and from 4 goes to 3, right from 2 stays at 2, left from 3 goes to 4, down
		// (y -5.5) from 1 goes to 3, and up (y 5.5) from 4 goes to 2.
		foreach (var (from, x, y, to) in new[] { (1, 9.7f, 0f, 2), (4, 9.7f, 0f, 3), (2, 9.7f, 0f, 2), (3, -9.7f, 0f, 4), (1, 0f, -5.5f, 3), (4, 0f, 5.5f, 2) })
		{
			Globals.currentppworld = from;
			LevelSelectGuyCode guy = null;
			Build(() => { guy = Scenes.Add<LevelSelectGuyCode>("Guy"); guy.pp = true; Worlds(guy); });
			guy.transform.position = new Vector3(x, y, 0);
			Host.Frame();
			Assert.Equal(to, Globals.currentppworld);
			// A LevelSelect load separates one case from the next.
			Host.LoadScene("LevelSelect");
		}
		// The pack moves changed only currentppworld, and currentworld is still 1.
		Assert.Equal(1, Globals.currentworld);
		Globals.currentxlworld = 4;
		GameObject[] w = null;
		// With xl set, the select script shows XL world 4 from currentxlworld.
		Build(() => { LevelSelectCode s = Scenes.Add<LevelSelectCode>("LevelSelect"); s.xl = true; w = Worlds(Scenes.Add<LevelSelectGuyCode>("Guy"), s); });
		Host.Frame();
		Assert.Equal(new[] { false, false, false, true }, w.Select(g => g.activeSelf));
	}

	static MenuPortalCode Portal(string level, float x = 0, GameObject loader = null)
	{
		// The AudioSource lets its plays be counted. The four SpriteRenderer children are the
		// portal's parts, and Tint reads child 2.
		GameObject g = Scenes.Obj("Portal", null, typeof(AudioSource));
		g.transform.position = new Vector3(x, 0, 0);
		for (int i = 0; i < 4; i++) Scenes.Obj("part" + i, g.transform, typeof(SpriteRenderer));
		MenuPortalCode p = g.AddComponent<MenuPortalCode>();
		p.levelName = level;
		p.loader = loader;
		return p;
	}

	static Color Tint(MenuPortalCode p) => p.transform.GetChild(2).GetComponent<SpriteRenderer>().color;

	[Fact]
	public void WalkingIntoAPortalPullsTheGuyInAndStartsItsLevel()
	{
		// level2 is saved as complete, so its portal turns black while the level1 portal stays
		// white.
		PlayerPrefs.SetString("levelscomplete", "level2");
		MenuPortalCode portal = null, done = null;
		GameObject guy = null;
		Build(() =>
		{
			Scenes.Camera();
			guy = Scenes.Obj("Guy");
			// The guy starts 0.4 units from the level1 portal.
			guy.transform.position = new Vector3(0.4f, 0, 0);
			portal = Portal("level1", 0, Loader());
			done = Portal("level2", 5);
		});
		// After five frames the sound has played once, and the guy has been pulled to within 0.1
		// of the centre and shrunk below 0.3 scale. The loader waits one more frame.
		Host.Frame(5);
		Assert.False(portal.loader.activeSelf);
		Assert.Equal(1, portal.GetComponent<AudioSource>().playCount);
		Assert.InRange(guy.transform.position.x, 0, 0.1f);
		Assert.True(guy.transform.localScale.x < 0.3f);
		Host.Frame();
		Assert.True(portal.loader.activeSelf && Globals.firstroom);
		Assert.Equal("level1", Globals.leveltoload);
		Assert.Equal(Color.black, Tint(done));
		Assert.Equal(Color.white, Tint(portal));
	}

	[Fact]
	public void PackAndXlPortalsMarkWhatIsPlayedAndXlDropsHeldKeys()
	{
		// pp3 is saved as a completed pack level, so its portal turns black.
		PlayerPrefs.SetString("pplevelscomplete", "pp3");
		MenuPortalCode pp = null, xl = null;
		Build(() => { Scenes.Obj("Guy"); pp = Portal("pp3"); pp.playerPack = true; });
		Host.Frame(6);
		Assert.True(Globals.pp);
		Assert.Equal("pp3", Globals.leveltoload);
		Assert.Equal(Color.black, Tint(pp));
		Restart();
		// The keys, confirmed keys and doors, and the fans flag set here are the state the XL
		// portal must reset.
		Globals.keys = 2;
		Globals.levelconfirmedkeys.Push(1);
		Globals.roomconfirmeddoors.Push(2);
		Globals.fans = false;
		Build(() => { Scenes.Obj("Guy"); xl = Portal("xl1"); xl.xl = true; });
		Host.Frame(6);
		Assert.True(Globals.currentlyPlayingXL && Globals.fans && !Globals.pp);
		Assert.Equal(0, Globals.keys);
		Assert.Equal(0, Globals.levelconfirmedkeys.length + Globals.roomconfirmeddoors.length);
	}

	/// <summary>
	/// Places a Guy at (50, 50), away from the signs and doors these tests build.
	/// </summary>
	static void FarGuy() => Scenes.Obj("Guy").transform.position = new Vector3(50, 50, 0);

	static SignpostCode Sign(string message)
	{
		GameObject g = Scenes.Obj("Sign", null, typeof(SpriteRenderer));
		// The sign's text sits two levels down: Sign, then message (with Bob and Fly), then text
		// with a TextMeshPro and a RectTransform.
		Scenes.Obj("text", Scenes.Obj("message", g.transform, typeof(Bob), typeof(Fly)).transform, typeof(TMPro.TextMeshPro), typeof(RectTransform));
		SignpostCode s = g.AddComponent<SignpostCode>();
		s.bg = g.GetComponent<SpriteRenderer>();
		s.message = message;
		return s;
	}

	[Fact]
	public void ALockedDoorCountsTheLevelsStillNeededAndOpensWhenEnoughAreBeaten()
	{
		// Two main levels are complete. So the door worth 5 shows 3 more, the door worth 2 is
		// destroyed along with its sign, and the pack door worth 1 still shows 1, since the main
		// count does not open it.
		Globals.levelscomplete = new[] { "a", "b" };
		LockCode Door(int value, bool pp = false)
		{
			LockCode l = Scenes.Add<LockCode>("Lock");
			(l.dt, l.sign, l.value, l.playerpack) = (Scenes.Add<DynamicText>("Count"), Sign("locked"), value, pp);
			return l;
		}
		LockCode shut = null, open = null, pack = null;
		Build(() => { FarGuy(); shut = Door(5); open = Door(2); pack = Door(1, true); });
		Host.Frame(2);
		Assert.True(Alive(shut) && Alive(pack));
		Assert.False(Alive(open) || Alive(open.sign));
		Assert.Equal("3", shut.dt.GetText());
		Assert.Equal("you need to beat 3 more levels to open this door", shut.sign.message);
		Assert.Equal("1", pack.dt.GetText());
		// With free set, a door whose levels are beaten stays, shows no count and its sign offers
		// the full version.
		Globals.free = true;
		Build(() => open = Door(2));
		Host.Frame();
		Assert.True(Alive(open));
		Assert.Equal("", open.dt.GetText());
		Assert.Equal("buy the full version to unlock this door and play 16 more levels", open.sign.message);
	}

	[Fact]
	public void SignsAndCountersShowWhatIsComplete()
	{
		// Seven entries are saved and read in through LoadLevelsComplete. Against the counters
		// below, they show as 33%, the 11 XL entries as 100% and the 3 pack entries as 10%.
		PlayerPrefs.SetString("levelscomplete", "level1|2|3|4|5|6|7");
		Globals.LoadLevelsComplete();
		Globals.xllevelscomplete = new string[11];
		Globals.pplevelscomplete = new string[3];
		SignpostCode done = null, todo = null;
		KeepCompletion[] k = new KeepCompletion[3];
		Build(() =>
		{
			FarGuy();
			done = Sign("Level 1");
			done.gameObject.AddComponent<CheckIfComplete>().level = "level1";
			todo = Sign("Level 2");
			todo.gameObject.AddComponent<CheckIfComplete>().level = "level2";
			for (int i = 0; i < 3; i++) k[i] = Scenes.Obj("Completion", null, typeof(DynamicText), typeof(KeepCompletion)).GetComponent<KeepCompletion>();
			(k[0].original, k[1].xl, k[2].pp) = (true, true, true);
		});
		Host.Frame();
		// Only the sign for a completed level gains the " (completed)" suffix.
		Assert.Equal("Level 1 (completed)", done.message);
		Assert.Equal("Level 2", todo.message);
		Assert.Equal(new[] { "33% complete", "100% complete", "10% complete" }, k.Select(c => c.GetComponent<DynamicText>().GetText()));
	}
}
