// The scene data Unity would load from scene files, built in code: the objects each scene's scripts
// look up, their public fields set as the scene sets them. Art is blank (empty SpriteRenderers).
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Creates the object, hangs it under parent when one is given, then adds the listed components
    /// in order. While the object is active in the hierarchy, each component goes to Host.Awaken as
    /// it is added, which is before any field the caller sets afterwards.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Returns the new object's single component rather than the object, so callers can set its
    /// fields directly.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent, typeof(T)).GetComponent<T>();

    /// <summary>
    /// The size is given before scaling, since the box is multiplied by the object's lossy scale. A
    /// layer name becomes its index through LayerMask; for example, "blocks" gives 9.
    /// </summary>
    public static BoxCollider2D Box(GameObject g, float w, float h, string layer = null)
    {
        BoxCollider2D b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        if (layer != null) g.layer = LayerMask.NameToLayer(layer);
        return b;
    }

    public static Camera Camera()
    {
        Camera c = Add<Camera>("Main Camera");
        c.tag = "MainCamera";
        c.orthographicSize = 5.4f;
        c.transform.position = new Vector3(0, 0, -10);
        return c;
    }

    /// <summary>An object with a SpriteRenderer and a child DynamicText, as the fades and dialogs are.</summary>
    public static GameObject Panel(string name, Transform parent = null)
    {
        GameObject g = Obj(name, parent, typeof(SpriteRenderer));
        Obj("Text", g.transform, typeof(DynamicText));
        return g;
    }

    /// <summary>
    /// The panel is active when TransitionToScene is added, so the component reaches Host.Awaken
    /// before levelToLoad is filled in. With active set to false, the object is switched off only
    /// afterwards, through SetActive.
    /// </summary>
    public static TransitionToScene Transition(string levelToLoad, bool active = true)
    {
        GameObject g = Panel("Transition");
        TransitionToScene t = g.AddComponent<TransitionToScene>();
        t.levelToLoad = levelToLoad;
        g.SetActive(active);
        return t;
    }

    public static SFX Sounds()
    {
        SFX s = Add<SFX>("GameSFX");
        // Each public field of SFX gets an AudioSource on its own child, named after that field,
        // so every declared sound has a source.
        foreach (var f in typeof(SFX).GetFields()) f.SetValue(s, Add<AudioSource>(f.Name, s.transform));
        return s;
    }

    /// <summary>The block prefab: [0] one child per piece type, [1] gridlines, [2] the spacer, [3] the selector.</summary>
    public static GameObject BlockPrefab()
    {
        GameObject block = Host.Prefab(new GameObject("Block"));
        // The root collider spans one 0.64 by 0.64 cell.
        Box(block, 0.64f, 0.64f);
        GameObject inner = Obj("inner", block.transform);
        // Creates one child per type index, 0 to 44, in index order, so child i of inner is type
        // i.
        for (int type = 0; type < 45; type++)
        {
            GameObject piece = Obj("type" + type, inner.transform, typeof(SpriteRenderer));
            // Only type 1 starts visible.
            piece.SetActive(type == 1);
            // Only type 0 gets a solid cell collider, on the blocks layer (index 9).
            if (type == 0) Box(piece, 0.64f, 0.64f, "blocks");
            if (type == 26) piece.AddComponent<EntranceCode>();
            // Types 18, 20 and 27 share the moving block script. Each has a line sprite and a
            // separate platform child whose collider is on the movingblock layer (index 11).
            if (type == 18 || type == 20 || type == 27)
            {
                MovingBlockCode m = piece.AddComponent<MovingBlockCode>();
                m.line = Obj("line", piece.transform, typeof(SpriteRenderer));
                Box(Obj("platform", piece.transform), 0.64f, 0.64f, "movingblock");
            }
            if (type == 24)
            {
                // The signpost uses the piece's own SpriteRenderer as its background. Its message
                // bubble is a child carrying Fly and Bob, and the text sits on a grandchild.
                SignpostCode s = piece.AddComponent<SignpostCode>();
                s.bg = piece.GetComponent<SpriteRenderer>();
                s.maxlinelength = 23;
                GameObject bubble = Obj("message", piece.transform, typeof(Fly), typeof(Bob));
                Obj("text", bubble.transform, typeof(TMPro.TextMeshPro), typeof(RectTransform));
            }
            if (type == 37)
            {
                MaceCode m = piece.AddComponent<MaceCode>();
                m.line = Obj("line", piece.transform, typeof(SpriteRenderer));
                m.chain = Obj("chain", piece.transform);
                m.chainpiece = Obj("chainpiece", piece.transform, typeof(SpriteRenderer));
                // Only the chain piece starts inactive; the line, chain holder and mace stay
                // active.
                m.chainpiece.SetActive(false);
                m.mace = Obj("mace", piece.transform, typeof(SpriteRenderer));
            }
        }
        // These children are created in the order the summary numbers them, since a Transform
        // keeps its children in the order they were attached.
        GameObject gridlines = Obj("gridlines", block.transform, typeof(SpriteRenderer));
        // The spacer carries a blocks-layer collider but starts inactive, as does the selector.
        Box(Obj("spacer", block.transform, typeof(SpriteRenderer)), 0.64f, 0.64f, "blocks").gameObject.SetActive(false);
        Obj("selector", block.transform, typeof(SpriteRenderer)).SetActive(false);
        // BlockCode is added only after every child exists, and its two references are set after
        // it is added.
        BlockCode bc = block.AddComponent<BlockCode>();
        bc.inner = inner;
        bc.gridlines = gridlines;
        return block;
    }

    /// <summary>The Guy, with the maingame room loader (ClickToChangeLevel) that builds the rooms he walks into.</summary>
    public static GuyCode Guy(GameObject block)
    {
        GameObject g = Obj("Guy", null, typeof(Rigidbody2D), typeof(AudioSource));
        g.layer = LayerMask.NameToLayer("guy");
        g.tag = "guy";
        Obj("deathsound", g.transform, typeof(AudioSource));
        GuyCode guy = g.AddComponent<GuyCode>();
        guy.graphics = Obj("graphics", g.transform, typeof(Animator), typeof(SpriteRenderer));
        // The walk sound plays from the graphics child, separate from the Guy's own AudioSource
        // and the deathsound child.
        guy.walksound = guy.graphics.AddComponent<AudioSource>();
        guy.editormode = true; // changes room at the screen's edges
        ClickToChangeLevel loader = g.AddComponent<ClickToChangeLevel>();
        loader.maingame = true;
        loader.clickable = false;
        loader.block = block;
        // The red block and the boundary block are the same prefab object.
        loader.redblock = loader.boundaryblock = Host.Prefab(Obj("Boundary", null, typeof(SpriteRenderer), typeof(BoundaryBlockCode)));
        loader.spacerblock = Host.Prefab(Obj("Spacer", null, typeof(SpacerBlockCode)));
        return guy;
    }

    /// <summary>What every room scene holds: the camera, the room's background, name and screenshot fade.</summary>
    public static void Room()
    {
        Camera();
        Obj("BG", null, typeof(SpriteRenderer));
        Add<DynamicText>("Level text");
        Obj("Screenshot", null, typeof(Screenshot), typeof(SpriteRenderer));
        Sounds();
    }

    /// <summary>Creates the objects of the scenes the boot run passes through.</summary>
    public static void Load(string scene)
    {
        switch (scene)
        {
            case "PreSplash":
                Add<PreSplashCode>("PreSplash");
                break;
            case "Splash":
                Camera();
                StartCode start = Add<StartCode>("Start");
                start.vstart = true;
                // The splash's loader is an inactive transition whose target is Menu.
                start.loader = Transition("Menu", false).gameObject;
                break;
            case "LoadFirstLevel":
                Camera();
                Panel("Fade").AddComponent<StartLevel>().levelToLoad = "Game";
                break;
            case "Game":
                // Room runs first, so the camera, level text and sounds exist before the Guy and
                // LoadLevel are made. LoadLevel is then given the Guy's ClickToChangeLevel.
                Room();
                GuyCode guy = Guy(BlockPrefab());
                Add<LoadLevel>("LoadLevel").loader = guy.GetComponent<ClickToChangeLevel>();
                break;
        }
    }
}
