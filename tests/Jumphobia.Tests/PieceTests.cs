/*
 * Exercises the level pieces one room at a time. Each test builds a small room through the
 * PlayTest helpers and drives the Guy by placing him, touching or bumping pieces and stepping
 * frames with Host.Frame. It then asserts on Globals, positions, collider and animator state, and
 * sound play counts. Several tests check what survives a death from Die or a spike: a checkpoint
 * stores position, gravity, keys and opened or broken pieces, while changes made after it are
 * rolled back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PieceTests : PlayTest
{
    [Fact]
    public void CheckpointBecomesTheRespawnPoint()
    {
        CheckpointCode cp = null;
        Room(() => cp = Checkpoint(4, 1));
        SpriteRenderer sr = cp.GetComponent<SpriteRenderer>();
        // Before it is touched the checkpoint shows its unconfirmed tint; the touch switches it to
        // the confirmed one.
        Assert.Equal((Color)new Color32(180, 73, 44, 255), sr.color);
        At(4, 1);
        // Gravity is flipped before the touch so the later death can show the checkpoint stored
        // it: gravity is set back to 3 before dying and comes back as -3.
        Globals.gravity = -3;
        Touch(cp);
        // saveblocks is true straight after the touch and false again two frames later.
        Assert.True(Globals.saveblocks);
        Host.Frame(2);
        Assert.False(Globals.saveblocks);
        Assert.Equal((Color)new Color32(73, 136, 103, 255), sr.color);
        Assert.Equal(1, sfx.checkpoint.playCount);

        Globals.gravity = 3;
        At(-6, 2);
        Die();
        Assert.Equal(V(4, 1), Pos(guy));
        Assert.Equal(-3, Globals.gravity);
        // Touching an already active checkpoint again plays no second sound.
        Touch(cp);
        Assert.Equal(1, sfx.checkpoint.playCount);
    }

    [Fact]
    public void CheckpointKeepsOpenedDoorsShatteredIceAndFallenBlocksAfterADeath()
    {
        KeysCode key = null; DoorCode door = null; IceCode ice = null; ExplosionCode boom = null; FallingBlockCode fall = null; CheckpointCode cp = null;
        // Each piece is put in a state the checkpoint should keep: the key is spent on the door,
        // the ice is shattered by the explosion and the falling block is dropped.
        Room(() => { key = Key(1, 0); door = InCell<DoorCode>(2, 0); ice = Ice(-2, 0); boom = Boom(-2, .5f); fall = Put<FallingBlockCode>(-4, -1); cp = Checkpoint(4, 1); });
        Touch(key);
        Bump(door, null, "OnCollisionStay2D");
        Touch(ice.inner.transform, boom);
        At(-4, -.5f);
        Bump(fall);
        // Putting the animator in Base Layer.Empty marks the drop as finished before the
        // checkpoint is taken.
        fall.GetComponent<Animator>().state = "Base Layer.Empty";
        At(4, 1);
        Touch(cp);
        Host.Frame(2);

        At(0, 3);
        Touch(spike);
        Host.Frame();
        // One frame after the spike death the dropped block is not told to reset, since the
        // checkpoint confirmed its fall.
        Assert.False(fall.GetComponent<Animator>().GetBool("reset"));
        Host.Frame(2);
        Assert.Equal(V(4, 1), Pos(guy));
        // Keys stay at 0 because the one collected was spent, and the door stays open at local y
        // 500.
        Assert.Equal(0, Globals.keys);
        Assert.Equal(500, Local(door).y);
        Assert.False(ice.inner.GetComponent<Collider2D>().enabled);
        Assert.False(fall.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void KeyIsCollectedCountedAndOpensADoor()
    {
        KeysCode key = null; DoorCode door = null; DynamicText count = null; SpriteRenderer icon = null;
        Room(() =>
        {
            key = Key(2, 1); door = InCell<DoorCode>(4, 0);
            count = Scenes.Obj("count", null, typeof(DynamicText), typeof(KeyCountTextCode), typeof(KeepKeys)).GetComponent<DynamicText>();
            icon = Scenes.Obj("icon", null, typeof(SpriteRenderer), typeof(KeyCountImageCode)).GetComponent<SpriteRenderer>();
        });
        // Bumping the door with no keys only logs the message, and the door stays at its local
        // origin.
        Bump(door, null, "OnCollisionStay2D");
        Assert.Contains("not enough keys! you have 0", Host.Log);
        Assert.Equal(V(0, 0), Local(door));

        Touch(key);
        Assert.Equal(1, Globals.keys);
        Assert.Equal(1, key.GetComponent<AudioSource>().playCount);
        Host.Frame(10);
        // Ten frames after collection the key sits at its start (2, 1) plus half of an offset of
        // (5.8, -5.1). Fifteen frames later it has left the room above y 100.
        Assert.Equal(V(2 + 5.8f / 2, 1 - 5.1f / 2), Pos(key));
        Host.Frame(15);
        Assert.True(Pos(key).y >= 100);
        // The counter shows the new count, and both its text and icon are fully visible.
        Assert.Equal("1", count.GetText());
        Assert.Equal(1, count.color.a, 3);
        Assert.Equal(1, icon.color.a);

        Bump(door, null, "OnCollisionStay2D");
        Assert.Equal(0, Globals.keys);
        // Opening spends the key and lifts the door to local y 500.
        Assert.Equal(500, Local(door).y);
        Assert.Equal(1, door.GetComponent<AudioSource>().playCount);
        Host.Frame(12);
        // Twelve frames after the key is spent, the counter text and icon have faded below alpha
        // 0.01.
        Assert.True(count.color.a < .01f && icon.color.a < .01f);
    }

    [Fact]
    public void KeysConfirmedByACheckpointOutliveADeathUnconfirmedOnesAreLost()
    {
        KeysCode k1 = null, k2 = null; DoorCode door = null; CheckpointCode cp = null;
        Room(() => { k1 = Key(2, 0); cp = Checkpoint(4, 0); k2 = Key(6, 0); door = InCell<DoorCode>(7, 0); });
        // k1 is taken before the checkpoint, so the checkpoint confirms it. k2 and the door are
        // taken after it and are rolled back by the death.
        Touch(k1);
        At(4, 0);
        Touch(cp);
        Host.Frame(2);
        Touch(k2);
        Bump(door, null, "OnCollisionStay2D");
        Host.Frame(25);
        Die();
        Assert.Equal(1, Globals.keys);
        // The confirmed key stays lifted out of the room at y 99 or more, while k2 and the door
        // return to local (0, 0).
        Assert.True(Local(k1).y >= 99);
        Assert.Equal(V(0, 0), Local(k2));
        Assert.Equal(V(0, 0), Local(door));

        // held R takes the Guy back to the room's entrance: the checkpoint's key is lost too
        Input.SetKey(KeyCode.R, true);
        // Fifty-five frames of held R give a full restart to the room entrance.
        Host.Frame(55);
        Input.SetKey(KeyCode.R, false);
        Assert.Equal(V(0, 0), Pos(guy));
        Assert.Equal(0, Globals.keys);
        Assert.Equal(V(0, 0), Local(k1));

        // once the Guy is in the next room the key is the level's: no restart takes it
        Touch(k1);
        // Moving currentlevel to another room and stepping a frame puts the key in the level's
        // confirmed list, so the held restart that follows keeps it.
        Globals.currentlevel = V(11, 10);
        Host.Frame();
        Input.SetKey(KeyCode.R, true);
        Host.Frame(55);
        Assert.Equal(1, Globals.keys);
        Assert.Equal(1, Globals.levelconfirmedkeys.length);
    }

    /// <summary>
    /// Builds a fan at (x, y), turned by turn degrees about z, with an Animator so the test can
    /// read its speed and go flag.
    /// </summary>
    FanCode Fan(float x, float y, float turn)
    {
        GameObject p = Piece(12, x, y);
        p.transform.localEulerAngles = new Vector3(0, 0, turn);
        p.AddComponent<Animator>();
        return p.AddComponent<FanCode>();
    }

    [Fact]
    public void FansBlowTheGuyUntilTheButtonTurnsThemOff()
    {
        FanCode up = null, side = null; FanButtonCode button = null; SpriteRenderer wind = null;
        Room(() =>
        {
            up = Fan(0, -1, 0);
            side = Fan(1, 0, 89.99999f); // a quarter turn as the engine stores it
            wind = Scenes.Obj("wind", up.transform, typeof(SpriteRenderer), typeof(WindTriangleCode)).GetComponent<SpriteRenderer>();
            button = Put<FanButtonCode>(5, 0);
            button.on = new Sprite();
            button.off = new Sprite();
        });
        Touch(up);
        Touch(side);
        Host.Frame();
        // The upright fan pushes along +y. The side fan's quarter turn anticlockwise maps +y onto
        // -x, giving the -1.1 x velocity.
        Assert.Equal(1.1f, Body.velocity.y, 3);
        Assert.Equal(-1.1f, Body.velocity.x, 3);
        Assert.True(wind.color.a > 0);

        // Two touches without a trigger exit toggle only once: fans stays off and the click sound
        // plays once.
        Touch(button);
        Touch(button);
        Assert.False(Globals.fans);
        Assert.Equal(1, button.GetComponent<AudioSource>().playCount);
        float vy = Body.velocity.y;
        Host.Frame(100);
        // With fans off, 100 frames leave the vertical velocity as it was.
        Assert.Equal(vy, Body.velocity.y);
        Assert.Same(button.off, button.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, wind.color.a, 3);
        Animator anim = up.GetComponent<Animator>();
        // An off fan's animator slows to 0.1 and, once told its last frame was shown, drops its go
        // flag.
        Assert.Equal(.1f, anim.speed);
        up.SendMessage("FanLastFrame");
        Host.Frame(2);
        Assert.False(anim.GetBool("go"));

        // A death turns the fans back on. The button needs a trigger exit before the next touch
        // can switch them off again.
        Die();
        Assert.True(Globals.fans);
        button.SendMessage("OnTriggerExit2D", me);
        Touch(button);
        Assert.False(Globals.fans);
    }

    [Fact]
    public void BombLeavesItsDispenserCountsDownAndExplodesShatteringIceNearby()
    {
        BombCode bomb = null; IceCode near = null, far = null;
        Room(() => { bomb = Bomb(3, -2); near = Ice(3.6f, -2); far = Ice(4.5f, -2); });
        // While not playing, the bomb is parked at local x -100. When play resumes it drops to
        // local (0, -0.07) and the countdown starts at 3.
        Globals.playing = false;
        Host.Frame();
        Assert.Equal(V(-100, 0), Local(bomb));
        Globals.playing = true;
        Host.Frame();
        Assert.Equal(V(0, -.07f), Local(bomb));
        Assert.Equal("3", bomb.dt.GetText());
        Host.Frame(100);
        Assert.Equal("2", bomb.dt.GetText());

        // Steps at most 200 frames, until the bomb sound first plays.
        for (int n = 0; sfx.bomb.playCount == 0 && n < 200; n++) Host.Frame();
        Transform boom = bomb.explosion.transform;
        // The explosion appears where the bomb was: the spawn at (3, -2) plus the -0.07 drop gives
        // (3, -2.07). The counter is back at 3 for the next bomb.
        Assert.Equal(V(3, -2.07f), Pos(boom));
        Assert.Equal("explode", boom.GetComponent<Animator>().lastTrigger);
        Assert.Equal("3", bomb.dt.GetText());
        // Ice 0.6 from the blast centre shatters; ice 1.5 away keeps its collider.
        Touch(near.inner.transform, boom);
        Touch(far.inner.transform, boom);
        Assert.False(near.inner.GetComponent<Collider2D>().enabled);
        Assert.True(far.inner.GetComponent<Collider2D>().enabled);
        Host.Frame(25);
        // Twenty-five frames later the explosion is parked at x -100 again.
        Assert.Equal(-100, Pos(boom).x);

        Transform fuse = Object.FindObjectOfType<FuseCode>().transform;
        // The fuse has spun past 1000 degrees, and its scale stays between 0.75 and 1.25.
        Assert.True(fuse.localEulerAngles.z > 1000);
        Assert.InRange(fuse.localScale.x, .75f, 1.25f);
    }

    [Fact]
    public void SpringBouncesWhatLandsOnIt()
    {
        SpringCode spring = null; BombCode bomb = null;
        Room(() => { spring = Put<SpringCode>(0, -1); bomb = Bomb(3, 0); });
        Animator anim = spring.GetComponent<Animator>();
        At(0, -2);
        // Hit from below, with the Guy at y -2 and the spring at -1, the spring does nothing. From
        // above it launches him at 15.3 and raises its spring flag, which clears two frames later.
        Bump(spring);
        Assert.Equal(0, Body.velocity.y);
        At(0, 0);
        Bump(spring);
        Assert.Equal(15.3f, Body.velocity.y, 3);
        Assert.True(anim.GetBool("spring"));
        Assert.Equal(1, sfx.spring.playCount);
        Host.Frame(2);
        Assert.False(anim.GetBool("spring"));

        Bump(spring, bomb);
        // A bomb gets the lower launch speed of 10.5.
        Assert.Equal(10.5f, bomb.rb.velocity.y, 3);
        Host.Frame(2);
        // With gravity flipped, a bump from below counts as landing and launches the Guy downward
        // at -15.3.
        Globals.gravity = -3;
        At(0, -2);
        Bump(spring);
        Assert.Equal(-15.3f, Body.velocity.y, 3);
    }

    [Fact]
    public void FallingBlockDropsWhenStoodOnAndComesBackOnDeath()
    {
        FallingBlockCode fall = null;
        Room(() => fall = Put<FallingBlockCode>(0, -1));
        Animator anim = fall.GetComponent<Animator>();
        Collider2D box = fall.GetComponent<Collider2D>();
        At(.5f, -1);
        // Standing beside the block at (0.5, -1) does not make it fall. Standing on top at (0,
        // -0.5) does, one frame later, with its sound.
        Bump(fall);
        Assert.False(anim.GetBool("fall"));
        At(0, -.5f);
        Bump(fall);
        Host.Frame();
        Assert.True(anim.GetBool("fall"));
        Assert.Equal(1, sfx.fallingblock.playCount);
        // Once the fall animation reaches Empty, the block's collider is off.
        anim.state = "Base Layer.Empty";
        Host.Frame();
        Assert.False(box.enabled);

        Touch(spike);
        Host.Frame();
        // A death sets the reset flag. When the animator reaches revive, the collider is back on
        // and the fall flag is cleared.
        Assert.True(anim.GetBool("reset"));
        anim.state = "Base Layer.revive";
        Host.Frame(2);
        Assert.True(box.enabled);
        Assert.False(anim.GetBool("fall"));
    }

    [Fact]
    public void MovingBlockRunsToItsEndAndBack()
    {
        // Runs from grid (0, 0) to (3, 0). It is already 0.125 along after building, 0.96 after
        // ten frames, and back at its start eleven frames later.
        Room(() => Loader.LoadMovingBlock(18, V(0, 0), V(3, 0)));
        MovingBlockCode mover = Object.FindObjectOfType<MovingBlockCode>();
        Assert.Equal(V(.125f, 0), Local(mover));
        Host.Frame(10);
        Assert.Equal(V(.96f, 0), Local(mover));
        Host.Frame(11);
        Assert.Equal(V(0, 0), Local(mover));
    }

    [Fact]
    public void PlatformHoldsTheGuyOnlyFromAbove()
    {
        Collider2D top = null;
        Room(() =>
        {
            GameObject p = Piece(14, 1, -1);
            p.AddComponent<PlatformCode>();
            top = Scenes.Box(p, .64f, .16f);
        });
        // Places the Guy, sets his vertical speed, steps a frame and checks whether the platform's
        // top collider is on.
        void Check(float x, float y, float vy, bool solid)
        {
            At(x, y);
            Body.velocity = V(0, vy);
            Host.Frame();
            Assert.Equal(solid, top.enabled);
        }
        // With the platform at y -1 the cases are: off to the side (off), 0.3 above at rest (on),
        // 0.3 above but rising at 5 (off), and 0.3 below (off).
        Check(3, 0, 0, false);
        Check(1, -.7f, 0, true);
        Check(1, -.7f, 5, false);
        Check(1, -1.3f, 0, false);
    }

    [Fact]
    public void SignpostShowsItsCensoredWrappedTextWhenTheGuyIsNear()
    {
        Room(() =>
        {
            Loader.LoadMessageBlock(V(10, 0), "This sign says SHIT happens and it wraps over lines");
            Loader.LoadMessageBlock(V(-10, 15), "a Supercalifragilisticexpialidocious word");
        });
        SignpostCode[] signs = Host.ActiveObjects().Select(g => g.GetComponent<SignpostCode>()).Where(s => s != null).ToArray();
        SignpostCode sign = signs[0];
        Transform bubble = sign.transform.GetChild(0);
        // The text is lowercased, the swear word is starred, and each line ends in a space and a
        // newline. A word too long for a line is split after 23 characters.
        Assert.Equal("this sign says s**t \nhappens and it wraps \nover lines ", sign.messageText.text);
        Assert.Equal("a \nsupercalifragilisticexp\nialidocious word ", signs[1].messageText.text);
        // The first sign's bubble sits above it and the second's below it. Every bubble starts at
        // zero width.
        Assert.True(Local(bubble).y > 0);
        Assert.True(Local(signs[1].transform.GetChild(0)).y < 0);
        Assert.Equal(0, bubble.localScale.x, 3);

        // After 51 frames near the sign its bubble is at full width and the up sound has played
        // once. Stepping away hides it with the down sound.
        At(3.2f, .2f);
        Host.Frame(51);
        Assert.True(sign.showing);
        Assert.Equal(1, sfx.signpostup.playCount);
        Assert.Equal(1, bubble.localScale.x, 3);
        At(0, 0);
        Host.Frame();
        Assert.False(sign.showing);
        Assert.Equal(1, sfx.signpostdown.playCount);
    }
}
