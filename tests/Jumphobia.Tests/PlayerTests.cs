/*
 * Drives the Guy in the full Game scene. Play loads the scene with firstroom set, steps five
 * frames and returns the Guy. The tests then hold keys or the mouse for a set number of frames and
 * check walking, jumping, restarts and level completion. Results are read from PlayerPrefs and
 * from Host.Calls, which records the external page calls.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    static GuyCode Play()
    {
        Globals.firstroom = true;
        Host.LoadScene("Game");
        Host.Frame(5);
        return Find<GuyCode>("Guy");
    }

    /// <summary>
    /// Holds a key for the given number of frames and then releases it, so each Hold is a separate
    /// press.
    /// </summary>
    static void Hold(KeyCode k, int frames)
    {
        Input.SetKey(k, true);
        Host.Frame(frames);
        Input.SetKey(k, false);
    }

    static float X(GuyCode g) => g.transform.position.x;

    static GameObject Portal(Vector3 at)
    {
        GameObject p = null;
        // Builds a bare PortalCode object at the given point; placing it on the Guy finishes the
        // level.
        Build(() => (p = Scenes.Obj("Portal", null, typeof(PortalCode))).transform.position = at);
        return p;
    }

    [Fact]
    public void GuyWalksWithArrowKeysAndADAndWithTheMouse()
    {
        GuyCode guy = Play();
        float x = X(guy);
        Hold(KeyCode.RightArrow, 20);
        Assert.True(X(guy) > x + 0.3f);
        Assert.Equal(1, guy.transform.localScale.x);
        x = X(guy);
        Hold(KeyCode.A, 20);
        Assert.True(X(guy) < x - 0.3f);
        Assert.Equal(-1, guy.transform.localScale.x);
        x = X(guy);
        // Holding the mouse at 90% of the screen width walks right, as the keys do.
        Input.mousePosition = new Vector3(Screen.width * 0.9f, Screen.height / 2);
        Input.SetMouseButton(0, true);
        Host.Frame(20);
        Assert.True(X(guy) > x + 0.3f);
        Assert.Equal(1, guy.transform.localScale.x);
    }

    [Fact]
    public void GuyJumpsOffALedgeAwayFromGravity()
    {
        GuyCode guy = Play();
        Rigidbody2D rb = guy.GetComponent<Rigidbody2D>();
        Vector3 start = guy.transform.position;
        Host.Frame();
        Assert.False(guy.jumping);
        Assert.Equal(0, rb.velocity.y);
        // Lifting the Guy one unit off the ledge starts a jump at speed 10, and putting him back
        // lands him.
        guy.transform.position += new Vector3(0, 1, 0);
        Host.Frame();
        Assert.True(guy.jumping);
        Assert.Equal(10, rb.velocity.y);
        (guy.transform.position, rb.velocity) = (start, Vector2.zero); // landed on the ledge again
        Host.Frame();
        Assert.False(guy.jumping);
        // With gravity at -3, gravityScale follows it, the sprite flips so moving right reads -1,
        // and the jump speed is -10.
        Globals.gravity = -3;
        Hold(KeyCode.D, 1);
        Assert.Equal(-3, rb.gravityScale);
        Assert.Equal(-1, guy.transform.localScale.x);
        Assert.Equal(-10, rb.velocity.y);
    }

    [Fact]
    public void RestartGoesToTheCheckpointAndAHeldRestartToTheRoomEntrance()
    {
        GuyCode guy = Play();
        Vector2 entrance = guy.roomentrance, checkpoint = entrance + new Vector2(2, 0);
        ClickToRestart button = null;
        Build(() =>
        {
            button = Scenes.Panel("Restart").AddComponent<ClickToRestart>();
            button.transform.position = new Vector2(0, 4);
            Scenes.Box(button.gameObject, 1, 1);
            button.guy = guy;
            button.sr = button.GetComponent<SpriteRenderer>();
            button.bar = guy.bar = Scenes.Obj("Bar");
        });
        void Check(Vector2 at, int calls)
        {
            Host.Frame(3);
            Assert.Equal(at, (Vector2)guy.transform.position);
            // Host.Calls counts the replay events, one per hard restart; a soft restart to the
            // checkpoint adds none. After either kind the hold bar is back to zero width.
            Assert.Equal(calls, Host.Calls.Count);
            Assert.Equal(0, guy.bar.transform.localScale.x);
            guy.startpos = checkpoint; // touched again
        }
        guy.startpos = checkpoint;
        // Ten frames of R restart at the checkpoint, and sixty go back to the room entrance.
        Hold(KeyCode.R, 10);
        Check(checkpoint, 0);
        Hold(KeyCode.R, 60);
        Check(entrance, 1);
        Assert.Equal("ExternalCall cmgGameEvent(replay, 1)", Host.Calls[0]);
        Host.Click(button.gameObject);
        // Clicking the restart button gives a soft restart; holding the mouse on it for 60 frames
        // gives a hard one.
        Check(checkpoint, 1);
        Input.SetMouseButton(0, true);
        Host.Frame(60);
        Input.SetMouseButton(0, false);
        Check(entrance, 2);
        // At 144 frames a second, 130 frames is about 0.9 seconds of holding, and that still gives
        // a hard restart.
        Time.deltaTime = 1f / 144; // at 144 frames a second holding R still hard-restarts
        Hold(KeyCode.R, 130);
        Check(entrance, 3);
    }

    [Fact]
    public void FinishingACampaignLevelSavesItAndLeavesThroughTheMenuButton()
    {
        Globals.kongregate = true;
        GuyCode guy = Play();
        Build(() =>
        {
            ClickToMenu m = Scenes.Panel("M").AddComponent<ClickToMenu>();
            m.guy = guy;
            m.sr = m.GetComponent<SpriteRenderer>();
            m.transition = Scenes.Transition("LevelSelect", false).gameObject;
        });
        Portal(guy.transform.position);
        Host.Frame(6);
        // Finishing the first room stores the tutorial level as complete and, with kongregate set,
        // submits a count of one.
        Assert.Equal("tutoriallevel", PlayerPrefs.GetString("levelscomplete"));
        Assert.Contains("ExternalCall kongregate.stats.submit(LevelsComplete, 1)", Host.Calls);
        // Waits up to 30 frames for the menu button's transition to load LevelSelect.
        for (int i = 0; i < 30 && Application.loadedLevelName == "Game"; i++) Host.Frame();
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void PackAndXLProgressLoadedAtBootIsKeptWhenTheNextLevelIsFinished()
    {
        Globals.CompletePPLevel("p1");
        Globals.CompleteXLLevel("x1");
        // Restart, followed by the Splash scene, reads the saved p1 and x1 progress back in before
        // play.
        Restart();
        Host.LoadScene("Splash");
        Host.Frame(180);
        GuyCode guy = Play();
        Portal(guy.transform.position);
        // The same portal finishes p2 as a pack level and then, after the flags switch, x2 as an
        // XL level. Each list gains its own entry, and the campaign list stays empty.
        Globals.pp = true;
        Globals.leveltoload = "p2";
        Host.Frame(6);
        Globals.pp = false;
        Globals.currentlyPlayingXL = true;
        Globals.leveltoload = "x2";
        Host.Frame();
        Assert.Equal("p1|p2", PlayerPrefs.GetString("pplevelscomplete"));
        Assert.Equal("x1|x2", PlayerPrefs.GetString("xllevelscomplete"));
        Assert.Equal("", PlayerPrefs.GetString("levelscomplete"));
    }
}
