/*
 * Covers the option buttons, screen shape, music, camera and web page behaviour. Each test builds
 * its objects with Scenes helpers and Btn from UiTest, presses them or steps frames, and then
 * checks Globals, button labels, the camera, AudioListener, Screen, or the external calls logged
 * in Host.Calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : UiTest
{
	[Fact]
	public void OptionButtonsFlipTheirSettingAndShowIt()
	{
		Screen.width = 1600; Screen.height = 1000;
		Component[] b = null;
		Build(() =>
		{
			Scenes.Camera();
			b = new Component[] { Btn<SoundButton>(-4), Btn<GraphicsButton>(-2), Btn<CameraZoomButton>(0), Btn<DeathflashButton>(2), Btn<TooltipButton>(4) };
		});
		Host.Frame();
		// The labels start as on, high, high, white and on. One press of each flips its label and
		// the matching global, and camera zoom low turns stillCamera on.
		Assert.Equal(new[] { "Sound: on", "Graphics: high", "Camera zoom: high", "Death flash: white", "Editor tooltip: on" }, b.Select(Label));
		foreach (Component c in b) Press(c);
		Assert.Equal(new[] { "Sound: off", "Graphics: low", "Camera zoom: low", "Death flash: black", "Editor tooltip: off" }, b.Select(Label));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Globals.stillCamera && !Globals.highgraphics && !Globals.whiteflash && !Globals.tooltip);
		// A second press switches sound back on.
		Press(b[0]);
		Assert.Equal("Sound: on", Label(b[0]));
	}

	[Fact]
	public void MuteFullScreenButtonAndTheFKey()
	{
		ClickToMute mute = null;
		ClickToFullscreen full = null;
		Build(() => { Scenes.Camera(); mute = Btn<ClickToMute>(-2); full = Btn<ClickToFullscreen>(2); Scenes.Add<FullScreenToggle>("FullScreen"); });
		Press(mute);
		Press(full);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Screen.fullScreen);
		Host.LoadScene("Menu");
		// F held over two frames toggles full screen only once, from on to off. It has to be
		// released before the next press toggles it again.
		Input.SetKey(KeyCode.F, true);
		Host.Frame(2);
		Assert.False(Screen.fullScreen);
		Input.SetKey(KeyCode.F, false);
		Input.SetKey(KeyCode.F, true);
		Host.Frame();
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void DustShowsOnlyInPlayWithHighGraphicsAndFogGoesWithLow()
	{
		DustCode dust = null;
		Build(() => { dust = Scenes.Add<DustCode>("Dust"); dust.inner = Scenes.Obj("inner", dust.transform); });
		// Dust shows while playing, hides when not, and shows again if show is set. With low
		// graphics it hides and a new fog object is destroyed.
		Host.Frame();
		Assert.True(dust.inner.activeSelf);
		Globals.playing = false;
		Host.Frame();
		Assert.False(dust.inner.activeSelf);
		dust.show = true;
		Host.Frame();
		Assert.True(dust.inner.activeSelf);
		Globals.highgraphics = false;
		FogCode fog = null;
		Build(() => fog = Scenes.Add<FogCode>("Fog"));
		Host.Frame();
		Assert.False(dust.inner.activeSelf || Alive(fog));
	}

	[Fact]
	public void MusicKeepsPlayingAcrossScenesAndFadesToTheTrackAChangeMusicAsksFor()
	{
		AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip() };
		MusicCode music = null;
		Build(() => { music = Scenes.Obj("Music", null, typeof(AudioSource)).AddComponent<MusicCode>(); music.music = clips; });
		AudioSource al = music.GetComponent<AudioSource>();
		// After 60 frames the first track plays at full volume.
		Host.Frame(60);
		Assert.Same(clips[0], al.clip);
		Assert.Equal(1, al.volume);
		Host.LoadScene("Menu");
		Build(() => Scenes.Add<ChangeMusic>("Music change").changeTo = 2);
		// The music object survives the Menu load. Ten frames after the change request the old
		// track has faded to about 0.8. Fifty frames later track 2 has started as the second play,
		// and fifty more bring it back to full volume.
		Host.Frame(10);
		Assert.Same(clips[0], al.clip);
		Assert.InRange(al.volume, 0.75f, 0.85f);
		Host.Frame(50);
		Assert.Same(clips[2], al.clip);
		Assert.Equal(2, al.playCount);
		Host.Frame(50);
		Assert.Equal(1, al.volume);
		// Turning music off silences it on the next frame.
		Globals.music = false;
		Host.Frame();
		Assert.Equal(0, al.volume);
	}

	[Fact]
	public void ScreenShapeDecidesWhatIsRescaledMovedOrDroppedAndWhetherTheCameraStaysStill()
	{
		ScaleIf43 scale = null;
		MoveIf43 local = null, global = null;
		DestroyIf43 drop = null;
		CameraZoomButton zoom = null;
		void Shape(int w, int h)
		{
			Restart();
			(Screen.width, Screen.height, Globals.is43) = (w, h, w * 3 == h * 4);
			Build(() =>
			{
				scale = Scenes.Add<ScaleIf43>("Title");
				scale.scale = new Vector2(0.8f, 0.7f);
				GameObject parent = Scenes.Obj("Panel");
				parent.transform.position = new Vector3(5, 5, 0);
				local = Scenes.Add<MoveIf43>("Local", parent.transform);
				global = Scenes.Add<MoveIf43>("Global", parent.transform);
				local.position = global.position = new Vector2(1, 2);
				global.global = true;
				drop = Scenes.Add<DestroyIf43>("Wide only");
				Scenes.Add<DetectAspectRatio>("Aspect");
				zoom = Btn<CameraZoomButton>(3, 1);
				zoom.clearbutton = Scenes.Obj("Clear");
			});
			Host.Frame();
		}
		Shape(1024, 768);
		// On 4:3 the title takes its set scale. The local mover goes to (1, 2) from its parent at
		// (5, 5), giving (6, 7), while the global mover goes to (1, 2) itself, and the wide-only
		// object is destroyed.
		Assert.Equal(new Vector3(0.8f, 0.7f, 0), scale.transform.localScale);
		Assert.Equal(new Vector3(6, 7, 0), local.transform.position);
		Assert.Equal(new Vector3(1, 2, 0), global.transform.position);
		Assert.False(Alive(drop) || Globals.stillCamera);
		Shape(1600, 1000);
		// On 16:10 nothing is rescaled or moved, and the zoom button stays, with stillCamera on.
		Assert.Equal(Vector3.one, scale.transform.localScale);
		Assert.Equal(Vector3.zero, local.transform.position);
		Assert.True(Alive(drop) && Alive(zoom) && Globals.stillCamera);
		Shape(1920, 1080);
		// On 16:9 the zoom button is destroyed and its clear button takes its place at (3, 1).
		Assert.False(Alive(zoom));
		Assert.Equal(new Vector3(3, 1, 0), zoom.clearbutton.transform.position);
	}

	[Fact]
	public void PortraitZoomsOutAndSideButtonsHugTheScreenEdges()
	{
		AlignToSide left = null, right = null, first = null;
		AlignToSide Side(sides side, float offset)
		{
			AlignToSide a = Scenes.Add<AlignToSide>("Side");
			(a.side, a.offset) = (side, offset);
			return a;
		}
		Build(() =>
		{
			Scenes.Camera().transform.position = new Vector3(1, 0, -10);
			left = Side(sides.left, 0.5f);
			right = Side(sides.right, -0.5f);
			first = Side(sides.right, 0);
			first.gameObject.AddComponent<DestroyIfFirstLevel>();
		});
		Host.Frame();
		// With the camera at x 1, the asserted values put the screen edges at -8.6 and 10.6. Left
		// sits 0.5 inside its edge and right 0.5 inside its edge. The first-level object sits 5
		// units further left while no level is complete.
		Assert.Equal(new[] { -8.1, 10.1, 5.6 }, new[] { left, right, first }.Select(a => System.Math.Round(a.transform.position.x, 3)));
		Globals.levelscomplete = new[] { "level1" };
		Build(() => (first = Side(sides.right, 0)).gameObject.AddComponent<DestroyIfFirstLevel>());
		Host.Frame();
		// Once a level is complete, the first-level object sits on the right edge at 10.6.
		Assert.Equal(10.6f, first.transform.position.x, 4);

		Screen.width = 768; Screen.height = 1024;
		Build(() => Scenes.Add<ZoomOutForPortrait>("Portrait"));
		Host.Frame();
		// In portrait at 768 by 1024, the camera widens to size 12.8, moves to (0, -8) and is held
		// still.
		Assert.Equal(12.8f, Camera.main.orthographicSize, 4);
		Assert.Equal(new Vector3(0, -8, -10), Camera.main.transform.position);
		Assert.True(Globals.stillCamera);
	}

	[Fact]
	public void GameCameraFollowsTheGuyCanBeDraggedAndStaysStillWhenAsked()
	{
		Screen.width = 1024; Screen.height = 768;
		GameCamCode cam = null;
		Build(() => { cam = Scenes.Camera().gameObject.AddComponent<GameCamCode>(); cam.guy = Scenes.Obj("Guy").transform; });
		cam.guy.position = new Vector3(2, 0, 0);
		Host.Frame();
		// With the Guy at x 2 the camera sits at 0.5; after he moves to x 9, it reaches 2.4 within
		// 30 frames.
		Assert.Equal(0.5f, cam.transform.position.x, 4);
		cam.guy.position = new Vector3(9, 0, 0);
		Host.Frame(30);
		Assert.Equal(2.4f, cam.transform.position.x, 4);
		cam.guy.position = new Vector3(-9.7f, 0, 0);
		Input.mousePosition = new Vector3(500, 300, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.mousePosition = new Vector3(640, 300, 0);
		Host.Frame();
		Assert.True(Globals.stopmoving);
		// Dragging 140 pixels right moves the camera left by 140 / (768 / 10.8), about 1.97 units,
		// and stops the Guy. The move is measured from the press point, so back at 560 the offset
		// is 60 pixels rather than a further 80.
		Assert.Equal(2.4f - 140 / (768 / 10.8f), cam.transform.position.x, 3);
		Input.mousePosition = new Vector3(560, 300, 0);
		Host.Frame();
		Assert.Equal(2.4f - 60 / (768 / 10.8f), cam.transform.position.x, 3);
		Input.SetMouseButton(0, false);
		Host.Frame();
		// Releasing lets the Guy move again. With stillCamera set the camera no longer follows him
		// and keeps size 7.2.
		Assert.False(Globals.stopmoving);
		Globals.stillCamera = true;
		cam.guy.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(2.4f - 60 / (768 / 10.8f), cam.transform.position.x, 3);
		Assert.Equal(7.2f, Camera.main.orthographicSize, 4);
	}

	[Fact]
	public void KongregateLoadsItsApiThenGetsTheLevelCount()
	{
		KongregateAPI api = null;
		ClickToStartWeb web = null;
		Build(() =>
		{
			Scenes.Camera();
			api = Scenes.Add<KongregateAPI>("Kongregate");
			api.k = Scenes.Obj("Kongregate badge");
			api.k.SetActive(false);
			web = Btn<ClickToStartWeb>();
			web.loader = Loader("Menu");
		});
		Host.Frame();
		// On the first frame the page is asked to start the API, with the object name and the
		// callback name.
		Assert.Equal("ExternalEval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('Kongregate', 'OnKongregateAPILoaded');};", Host.Calls.Single());
		api.gameObject.SendMessage("OnKongregateAPILoaded", "user|1|token");
		// The callback sets kongregate and shows the badge. The start button then submits the two
		// completed levels.
		Assert.True(Globals.kongregate && api.k.activeSelf);
		PlayerPrefs.SetString("levelscomplete", "level1|level2");
		Press(web);
		Assert.Equal("ExternalCall kongregate.stats.submit(LevelsComplete, 2)", Host.Calls.Last());
		Host.LoadScene("Menu");
		// The API object survives a scene load.
		Assert.True(Alive(api));
	}

	[Fact]
	public void GamePageHearsTheLevelStart()
	{
		Globals.currentworld = 3;
		Host.LoadScene("Game");
		Build(() => Scenes.Add<JallavoEvent>("Jallavo").startOrReplay = "start");
		Host.Frame(3);
		// The start event carries the current world, 3.
		Assert.Equal("ExternalCall parent.cmgGameEvent(start, 3)", Host.Calls.Single());
	}

	[Fact]
	public void SitelockKeepsTheGameLockedOffItsSite()
	{
		Build(() => { Scenes.Camera(); Scenes.Add<Sitelock>("Sitelock").URL = "jumphobia.com"; });
		Host.Frame();
		// Off its site the camera is moved to x 19.2.
		Assert.Equal(new Vector3(19.2f, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void LinksOpenTheirPagesAndWebOnlyPartsLeave()
	{
		Component[] b = null;
		TickIfAd ad = null;
		DestroyIfNotWeb web = null;
		Build(() =>
		{
			Scenes.Camera();
			ClickToURL url = Btn<ClickToURL>(-4), dragged = Btn<ClickToURL>(-2);
			(url.URL, dragged.URL) = ("http://www.jallavo.com", "http://dragged");
			b = new Component[] { url, dragged, Btn<ClickToHelp>(), Btn<ClickToFullApp>(2), ad = Btn<TickIfAd>(4) };
			ad.gameObject.AddComponent<DynamicText>();
			web = Scenes.Add<DestroyIfNotWeb>("Web only");
		});
		Host.Frame();
		// Here the web-only object is destroyed and the ad tick starts empty.
		Assert.False(Alive(web));
		Assert.Equal("", ad.GetComponent<DynamicText>().GetText());
		// The second URL button is pressed with 30 as the second argument and opens nothing; the
		// other three open their pages. The ad tick turns showad off and shows a tick.
		foreach (Component c in b) Press(c, c == b[1] ? 30 : 0);
		Assert.Equal(new[] { "OpenURL http://www.jallavo.com", "OpenURL youtube://www.youtube.com/watch?v=mc1-EhKf9jc", "OpenURL market://details?id=co.zennenex.jumphobia" }, Host.Calls);
		Assert.False(Globals.showad);
		Assert.Equal("✓", ad.GetComponent<DynamicText>().GetText());
	}
}
