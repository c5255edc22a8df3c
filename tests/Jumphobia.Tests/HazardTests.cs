/*
 * Builds a small room in play for hazard checks. It has a camera, sounds, the Guy made from a
 * block prefab with his collider, and a spike. The helpers place pieces with colliders and send
 * trigger or collision messages to them as if the Guy or another object touched them. HazardTests
 * then checks that each hazard sends the Guy back to (0, 0), and that a death puts back keys, ice,
 * bombs, moving blocks and maces. It also checks how the side the spikes face decides a stomp, and
 * the fader's black death flash.
 */
using UnityEngine;
using Xunit;

/// <summary>A room in play: camera, sounds, the Guy at (0,0) (his room loader idle) with a collider, a spike out of the way.</summary>
public abstract class PlayTest : GameTest
{
    protected GuyCode guy;
    protected Collider2D me;
    protected GameObject block;
    protected SpikeCode spike;
    protected SFX sfx;

    protected void Room(System.Action pieces = null)
    {
        Build(() =>
        {
            Scenes.Camera();
            sfx = Scenes.Sounds();
            guy = Scenes.Guy(block = Scenes.BlockPrefab());
            Loader.enabled = false;
            me = Scenes.Box(guy.gameObject, .3f, .5f);
            // Die touches this spike, so it is the killer used for every reset check.
            spike = Put<SpikeCode>(9, 5);
            pieces?.Invoke();
        });
        Host.Frame();
    }

    protected ClickToChangeLevel Loader => guy.GetComponent<ClickToChangeLevel>();
    protected Rigidbody2D Body => guy.GetComponent<Rigidbody2D>();
    protected static Vector2 V(float x, float y) => new Vector2(x, y);
    protected static Vector2 Pos(Component c) => c.transform.position;
    protected static Vector2 Local(Component c) => c.transform.localPosition;
    protected void At(float x, float y) => guy.transform.position = V(x, y);
    /// <summary>
    /// Delivers OnTriggerEnter2D by SendMessage with the collider of by, or the Guy's when by is
    /// null.
    /// </summary>
    protected void Touch(Component c, Component by = null) => c.SendMessage("OnTriggerEnter2D", (by ?? me).GetComponent<Collider2D>());
    /// <summary>
    /// Wraps the collider in a Collision2D and sends OnCollisionEnter2D, or the message named by m.
    /// </summary>
    protected void Bump(Component c, Component by = null, string m = "OnCollisionEnter2D") => c.SendMessage(m, new Collision2D((by ?? me).GetComponent<Collider2D>()));
    /// <summary>
    /// Three frames let the reset run and finish: Globals.reset is up one frame after a death and
    /// down three frames later.
    /// </summary>
    protected void Die() { Touch(spike); Host.Frame(3); }

    protected static T Put<T>(float x, float y, Transform parent = null) where T : Component
    {
        // Named after T so GameObject.Find works by type name. Every piece gets the same set of
        // parts and a 0.64 square box.
        GameObject g = Scenes.Obj(typeof(T).Name, parent, typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator), typeof(Rigidbody2D), typeof(T));
        Scenes.Box(g, .64f, .64f);
        g.transform.position = V(x, y);
        return g.GetComponent<T>();
    }

    /// <summary>A piece inside a grid cell: it returns to the cell (localPosition zero) on reset.</summary>
    protected static T InCell<T>(float x, float y) where T : Component
    {
        // A parent at the same spot, so the piece's localPosition starts at zero.
        GameObject cell = Scenes.Obj("cell");
        cell.transform.position = V(x, y);
        return Put<T>(x, y, cell.transform);
    }

    /// <summary>A piece of the block prefab, shown as the room loader shows one.</summary>
    protected GameObject Piece(int type, float x, float y)
    {
        GameObject b = Object.Instantiate(block);
        b.transform.position = V(x, y);
        b.GetComponent<BlockCode>().type = type;
        // The prefab's first child holds one child per piece type, and type indexes it.
        GameObject p = b.transform.GetChild(0).GetChild(type).gameObject;
        p.SetActive(true);
        return p;
    }

    protected T Enemy<T>(float x, float y, float turn = 0) where T : Component
    {
        T e = InCell<T>(x, y);
        GameObject fx = Scenes.Obj("fx", null, typeof(Animator));
        if (e is EnemyCode n) { n.tag = "enemy"; n.enemydeathfx = fx; }
        // The rotation curve is constant at turn; the HazardTests facts give turn .5 to the spike
        // enemy stomped from below.
        if (e is SpikeEnemyCode s) { s.tag = "spikeenemy"; s.enemydeathfx = fx; s.rotationanim = AnimationCurve.Linear(0, turn, 1, turn); }
        return e;
    }

    protected static KeysCode Key(float x, float y)
    {
        KeysCode k = InCell<KeysCode>(x, y);
        k.curve = AnimationCurve.Linear(0, 0, 1, 1);
        return k;
    }

    protected static IceCode Ice(float x, float y)
    {
        IceCode ice = Put<IceCode>(x, y);
        ice.inner = Put<IceInnerCode>(x, y, ice.transform).gameObject;
        return ice;
    }

    protected static ExplosionCode Boom(float x, float y)
    {
        ExplosionCode e = Put<ExplosionCode>(x, y);
        e.tag = "explosion";
        return e;
    }

    /// <summary>A bomb dispenser with its bomb (countdown text, fuse, explosion).</summary>
    protected static BombCode Bomb(float x, float y)
    {
        BombDispenserCode d = Put<BombDispenserCode>(x, y);
        BombCode b = Put<BombCode>(x, y, d.transform);
        b.tag = "bomb";
        // The bomb is moved to the "bombs" layer, found by name.
        b.gameObject.layer = LayerMask.NameToLayer("bombs");
        b.dt = Scenes.Add<DynamicText>("count", b.transform);
        Put<FuseCode>(x, y, b.transform);
        // The bomb's explosion is parked at (-100, 0), away from the room.
        b.explosion = Boom(-100, 0).gameObject;
        d.bomb = b.gameObject;
        return b;
    }

    protected static CheckpointCode Checkpoint(float x, float y)
    {
        CheckpointCode c = Put<CheckpointCode>(x, y);
        c.gameObject.AddComponent<SpinAround>();
        return c;
    }
}

public class HazardTests : PlayTest
{
    [Fact]
    public void EveryHazardSendsTheGuyBackToHisStart()
    {
        Component[] hazards = null;
        // Five hazards at (3, 1), with the spike. The saw is bumped as a collision; the others are
        // touched as triggers.
        Room(() => hazards = new Component[] { spike, Put<SawCode>(3, 1), Boom(3, 1), Enemy<EnemyCode>(3, 1), Enemy<SpikeEnemyCode>(3, 1) });
        AudioSource deathsound = guy.transform.GetChild(0).GetComponent<AudioSource>();
        foreach (Component h in hazards)
        {
            // The count taken before each hazard means each one must play the death sound again.
            int deaths = deathsound.playCount;
            At(3, 1);
            if (h is SawCode) Bump(h); else Touch(h);
            Host.Frame();
            Assert.True(Globals.reset);
            Assert.Equal(V(0, 0), Pos(guy));
            Assert.True(deathsound.playCount > deaths);
            Host.Frame(3);
            Assert.False(Globals.reset);
        }
    }

    [Fact]
    public void DeathPutsBackKeysIceBombsMovingBlocksAndMaces()
    {
        KeysCode key = null; IceCode ice = null; BombCode bomb = null; ExplosionCode boom = null;
        Room(() =>
        {
            key = Key(2, 0); ice = Ice(-2, 0); bomb = Bomb(4, -3); boom = Boom(-2, .5f);
            // Type 18 loads a moving block and type 37 a mace, both with an end 5 to the right.
            Loader.LoadMovingBlock(18, V(10, 10), V(5, 0));
            Loader.LoadMovingBlock(37, V(-10, 10), V(5, 0));
        });
        MovingBlockCode mover = Object.FindObjectOfType<MovingBlockCode>();
        MaceCode mace = Object.FindObjectOfType<MaceCode>();
        // The mace starts at 180 degrees and swings down from there.
        Assert.Equal(180, mace.transform.eulerAngles.z, 3);
        Touch(key);
        // The explosion touching the inner ice shatters it and turns its collider off.
        Touch(ice.inner.transform, boom);
        bomb.rb.velocity = V(2, 0);
        Host.Frame(20);
        Assert.Equal(1, Globals.keys);
        Assert.False(ice.inner.GetComponent<Collider2D>().enabled);
        // After 20 frames, the bomb and the block have moved and the mace has swung.
        Assert.True(Local(bomb).x > .5f && Local(mover).x > .5f && mace.transform.eulerAngles.z < 170);

        At(5, 2);
        Die();
        Assert.Equal(0, Globals.keys);
        Assert.Equal(V(0, 0), Local(key));
        Assert.True(ice.inner.GetComponent<Collider2D>().enabled);
        Assert.False(ice.inner.GetComponent<Animator>().GetBool("shatter"));
        // Dying puts each piece back at its start in its cell.
        Assert.Equal(V(0, -.07f), Local(bomb));
        Assert.Equal(V(0, 0), Local(mover));
        Assert.True(mace.transform.eulerAngles.z > 178);
    }

    [Fact]
    public void StompingKillsEnemiesUnlessTheSpikesFaceTheGuyAndTheEnemyBlockFollowsThem()
    {
        EnemyCode enemy = null; SpikeEnemyCode down = null, up = null; EnemyBlockCode wall = null;
        Room(() => { enemy = Enemy<EnemyCode>(3, 0); down = Enemy<SpikeEnemyCode>(5, 0); up = Enemy<SpikeEnemyCode>(-3, 0, .5f); wall = Put<EnemyBlockCode>(7, 0); });
        // The enemy with turn .5, touched from above at y .5, kills the Guy, who is back at (0, 0)
        // a frame later.
        At(-3, .5f);
        Touch(up);
        Host.Frame();
        Assert.Equal(V(0, 0), Pos(guy));
        Host.Frame(2);

        // Stomping from above kills the enemy and bounces the Guy up at 10.
        At(3, .5f);
        Touch(enemy);
        Assert.Equal(10, Body.velocity.y);
        At(5, .5f);
        Touch(down);
        // With gravity reversed, the Guy touches the turned enemy from below and bounces down at
        // -10, killing it without dying.
        Globals.gravity = -3;
        At(-3, -.5f);
        Touch(up);
        Assert.Equal(-10, Body.velocity.y);
        Assert.False(Globals.reset);
        Host.Frame();
        // Killed enemies are moved above y 5.4, and each death plays one of the two enemy sounds.
        Assert.All(new Component[] { enemy, down, up }, e => Assert.True(Pos(e).y > 5.4f));
        Assert.Equal(3, sfx.enemy1.playCount + sfx.enemy2.playCount);
        Assert.Equal("hit", enemy.enemydeathfx.GetComponent<Animator>().lastTrigger);
        Assert.Equal(V(3, 0), Pos(enemy.enemydeathfx.transform));
        // With the enemies dead, the enemy block turns its collider off and goes fully
        // transparent.
        Assert.False(wall.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, wall.GetComponent<SpriteRenderer>().color.a);

        Die();
        Assert.Equal(V(3, 0), Pos(enemy));
        Assert.True(wall.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void HazardsSetOffBombsAndKillEnemiesAndTheSawPutsABalloonBack()
    {
        BombCode bomb = null; SawCode saw = null; BalloonCode balloon = null; EnemyCode e1 = null, e2 = null;
        Room(() =>
        {
            bomb = Bomb(5, -3); saw = Put<SawCode>(-5, 3); e1 = Enemy<EnemyCode>(6, 3); e2 = Enemy<EnemyCode>(7, 3);
            balloon = Put<BalloonCode>(-4, 2);
            balloon.tag = "balloon";
        });
        (balloon.transform.position, balloon.rb.velocity) = (V(-4, 3.5f), V(0, 3)); // floating up
        Bump(saw, balloon);
        Assert.Equal(V(-4, 2), Pos(balloon));
        Assert.Equal(V(0, 0), balloon.rb.velocity);
        Assert.Equal(10, saw.transform.localEulerAngles.z); // a turn a frame

        // The spike, the saw and an enemy each set the bomb off once, hence three bomb sounds.
        Touch(spike, bomb);
        Bump(saw, bomb);
        Touch(e1, bomb);
        Assert.Equal(3, sfx.bomb.playCount);
        Assert.Equal("explode", bomb.explosion.GetComponent<Animator>().lastTrigger);
        // The explosion kills e1 and the saw kills e2. The Guy touches neither, so no reset
        // follows.
        Touch(bomb.explosion.transform, e1);
        Touch(saw, e2);
        Host.Frame();
        Assert.True(Pos(e1).y > 5.4f && Pos(e2).y > 5.4f);
        Assert.False(Globals.reset);
    }

    [Fact]
    public void BlackDeathFlashDarkensTheFaderAtADeathThenFades()
    {
        Globals.whiteflash = false; // the DeathflashButton's setting (SettingsTests)
        FaderCode fader = null;
        Room(() => fader = Put<FaderCode>(0, 0));
        SpriteRenderer sr = fader.GetComponent<SpriteRenderer>();
        Host.Frame();
        // The fader starts clear.
        Assert.Equal(new Color(0, 0, 0, 0), sr.color);
        Die();
        // A death darkens it to black at 0.8 alpha.
        Assert.Equal(new Color(0, 0, 0, .8f), sr.color);
        Host.Frame(10);
        // After ten frames of fading, a death while not playing brings no new flash, so the alpha
        // stays near zero.
        Globals.playing = false;
        Touch(spike);
        Host.Frame();
        Assert.True(sr.color.a < .01f);
    }
}
