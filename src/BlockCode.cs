/*
 * Drives one editor grid piece in the level editor, whether it is a palette button, the
 * mouse-following placement guide, or a placed piece. Pieces sit on a 0.32-unit grid whose cells
 * map into the shared Globals.spacetaken array, so placing, dragging, dropping and deleting each
 * mark or free the piece's cell. The guide stamps copies of itself, one cell or a dragged
 * rectangle at a time, and configures each copy as a placed editor block. Placed pieces can be
 * dragged, right-clicked away or deleted, and each change pushes an action string plus the
 * object's name onto the undo stacks and clears redo. When Globals.delete is raised, each piece
 * writes itself into the build output before removing itself.
 */
using System;
using UnityEngine;


[Serializable]
public class BlockCode : MonoBehaviour
{
    /// <summary>
    /// True for palette pieces; they keep full colliders on the root but have their inner colliders
    /// turned off, and only change alpha to show which type is picked.
    /// </summary>
    public bool original;
    public bool dragging;
    public GameObject inner;
    /// <summary>
    /// Also the index of the visual child under child 0 that ChangeTo activates; -1 means nothing
    /// is shown.
    /// </summary>
    public int type = 1;
    public GameObject gridlines;
    /// <summary>
    /// The single piece that follows the mouse and stamps clones; clones get this cleared.
    /// </summary>
    public bool guide;
    float grida;
    BlockCode clone;
    public bool editorblock;
    /// <summary>
    /// False for a freshly placed piece until the first mouse press or release after it appears,
    /// which lets the code react once to a new moving or message piece.
    /// </summary>
    public bool planted;
    public int x1;
    public int x2;
    public int y1;
    public int y2;
    GameObject selector;
    Vector2 mousestartpos;
    Vector2 mouseendpos;
    bool guidedragging;
    GameObject dragguide;
    /// <summary>
    /// Starts at (20,20) so that, while playing, the main body of Update still runs on frames where
    /// this differs from Globals.currentlevel.
    /// </summary>
    Vector2 currentroom = new Vector2(20, 20);
    /// <summary>
    /// Records which collider layout has been applied, so Update switches colliders only when
    /// testing or playing starts or stops.
    /// </summary>
    bool innercolliders = true;
    UndoCode undo;
    RedoCode redo;
    Vector2 startdragpos;
    public bool placedbyundo;
    /// <summary>
    /// Frame countdowns; -1 means idle, and reaching 0 ends a temporary Globals.shutmessages period
    /// and shows one signpost's text.
    /// </summary>
    int messagecloseturnback = -1;
    int turnbackshutmessages = -1;
    SignpostCode messagetoclose;
    Vector2 dragoffset;
    public Vector2 offset;
    public bool selected;
    Vector2 selectstartmouse;
    Vector2 selectstartpos;
    bool dontswitchback;
    public Selector selector2;
    public float selectorflash;
    public bool stillblock;
    /// <summary>
    /// While zero or above, the guide is parked off-grid each frame and this counts down; the
    /// default 0 gives one such frame on the first Update.
    /// </summary>
    public int stopInvisibility;
    public virtual void Start ()
    {
        // Undo, redo and selector2 are only fetched in the editor scene, so later code uses undo
        // != null to tell whether it is editing.
        if (Application.loadedLevelName == "LevelEditor") 
	{
            selector2 = ((EditorCam)Camera.main.GetComponent(typeof(EditorCam))).selector;
            ReferenceHolder referenceholder = ((ReferenceHolder)GameObject.Find("ReferenceHolder").GetComponent(typeof(ReferenceHolder)));
            undo = ((UndoCode)referenceholder.undo.GetComponent(typeof(UndoCode)));
            redo = ((RedoCode)referenceholder.redo.GetComponent(typeof(RedoCode)));
        }
        // Child 3 is this piece's own highlight, separate from the shared selector2 used by the
        // guide.
        selector = transform.GetChild(3).gameObject;
        // Clearing the flag while testing makes the first editor-block Update apply the play
        // layout; left true, the first Update applies the editing layout instead.
        if (Globals.testing) innercolliders = false;
        if (original) {
            Component[] componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
            foreach (Collider2D child in componenttodisable) child.enabled = false;
        }
        else
        {
            ((Collider2D)GetComponent(typeof(Collider2D))).enabled = false;
            if (selected) {
                selector.SetActive(true);
                Globals.typeselected = -1;
            }
        }
        if (guide) dragguide = GameObject.Find("DragGuide");
        else {if (!placedbyundo && undo!=null) {
            redo.actions.Clear();
            redo.references.Clear();
            gameObject.name = "block"+Globals.blockid++;
            undo.actions.Push("RemovePiece|"); undo.references.Push(gameObject.name);}}
        // A random depth between 0 and 0.01 keeps overlapping pieces from sharing one z value.
        float z = UnityEngine.Random.value * 0.01f;
        Vector3 v = transform.position;
        v.z = z;
        transform.position = v;
        if (!Globals.playing && !selected) UpdateSpaceTaken(true);
    }
    public virtual void UpdateSpaceTaken (bool input)
    {
        // Cell index = column + row * 59, where columns count 0.32 steps from x = -9.28 and rows
        // from y = -4.48; for example (0,0) gives 29 + 14 * 59 = 855, and x = 9.28 is column 58,
        // the last of 59.
        float a = Mathf.Round((transform.position.x+9.28f)/0.32f)+Mathf.Round((transform.position.y+4.48f)/0.32f)*59;
        // Positions outside the array are ignored rather than written.
        if (a >= 0 && a < Globals.spacetaken.Length) Globals.spacetaken[(int)a] = input;
    }
    public virtual void ColourRed(Vector2 size, Vector2 dir)
    {
        // Tints the shared selector red when the guide's own cell is already taken and the current
        // type is a still block; moving types never show red.
        float a = Mathf.Round((transform.position.x + 9.28f) / 0.32f) + Mathf.Round((transform.position.y + 4.48f) / 0.32f) * 59;
        if (a >= 0 && a < Globals.spacetaken.Length)
        {
            print(Globals.spacetaken[(int)a]);
            if (Globals.spacetaken[(int)a] && stillblock) ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).color = new Color(1, 0, 0, 0.7f);
            else ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).color = new Color(1, 1, 1, 0.7f);
        }
        
    }
    public virtual void Update ()
    {
        SignpostCode sc = null;
        // While playing, this body only runs on a frame where the current level differs from the
        // last one seen.
        if (!Globals.playing || currentroom != Globals.currentlevel)
        {
            currentroom = Globals.currentlevel;
            if (!Globals.playing)
            {
                // Alpha swings between 0.25 and 0.75; with 0.2 added per frame one full flash
                // takes about 31 frames.
                float alpha = (0.5f + 0.25f * Mathf.Sin(selectorflash));
                Color color = ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).color;
                color.a = alpha;
                ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).color = color;
                selectorflash += 0.2f;
            }
            if (selected)
            {
                float alpha = (0.5f + 0.25f * Mathf.Sin(selectorflash));
                Color color = ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color;
                color.a = alpha;
                ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color = color;
                print(((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color.a);
                if (Input.GetMouseButtonDown(0)){
                    selectstartmouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The piece is moved by the mouse's travel since the press, starting from its
                    // snapped position, and re-snapped every frame.
                    selectstartpos = new Vector2(Mathf.Round(transform.position.x / 0.32f) * 0.32f, Mathf.Round(transform.position.y / 0.32f) * 0.32f);
                }
                if (Input.GetMouseButton(0))
                {
                    transform.position = selectstartpos + (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - selectstartmouse;
                    transform.position = new Vector2(Mathf.Round(transform.position.x / 0.32f) * 0.32f, Mathf.Round(transform.position.y / 0.32f) * 0.32f);
                }
                if (Input.GetMouseButtonUp(0)) {
                    selected = false;
                    UpdateSpaceTaken(true);
                    // After a touchscreen drop (dontswitchback set), releasing keeps no type
                    // selected; otherwise the palette type switches to this piece's type.
                    if (!dontswitchback) Globals.typeselected = type;
                    dontswitchback = false;
                    selector.SetActive(false);
                }
                
            }
            else
            {
                // A new moving piece that is not yet planted clears the selected type, unless it
                // is being dragged or lies below the grid, and becomes planted on the next press
                // (mouse only) or release.
                if ((type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock || type == (int)BlockType.MaceSaw) && !original && !planted)
                {
                    if (!dragging && transform.position.y >= -4.48f) Globals.typeselected = -1;
                    if (Input.GetMouseButtonDown(0) && Globals.touchscreen==false || Input.GetMouseButtonUp(0)) planted = true;
                }
                else
                {
                    // A new message piece clears the selected type once, on its first unplanted
                    // frame.
                    if (!planted && type == (int)BlockType.Messageblock) Globals.typeselected = -1;
                    planted = true;
                }
            }
            // Counts 2, 1, 0 after a message piece is stamped; at 0 the hide-all period ends and
            // that new signpost's text is shown.
            if (turnbackshutmessages > -1) turnbackshutmessages--;
            if (turnbackshutmessages == 0)
            {
                Globals.shutmessages = false;
                messagetoclose.ShowText();
            }
            if (type == 26) this.gameObject.tag = "notblock";
            else this.gameObject.tag = "block";
            // Editor pieces swap collider sets: during testing or play only the inner colliders
            // are on, while editing the outer ones are on and the inner ones off.
            if (editorblock)
            {
                if (Globals.testing || Globals.playing)
                {
                    if (!innercolliders)
                    {
                        innercolliders = true;
                        Component[] componenttodisable = GetComponentsInChildren(typeof(Collider2D));
                        foreach (Collider2D child in componenttodisable) child.enabled = false;
                        componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
                        foreach (Collider2D child in componenttodisable) child.enabled = true;
                    }
                }
                else if (innercolliders)
                {
                    innercolliders = false;
                    Component[] componenttodisable = GetComponentsInChildren(typeof(Collider2D));
                    foreach (Collider2D child in componenttodisable) child.enabled = true;
                    componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
                    foreach (Collider2D child in componenttodisable) child.enabled = false;
                }
            }
            // Still blocks are all types except the four moving ones; only still blocks are
            // refused on an occupied cell.
            stillblock = type != (int)BlockType.FallingBlock && type != (int)BlockType.SideMoveBlock && type != (int)BlockType.BallMoveBlock && type != (int)BlockType.MaceSaw;

            if (guide) {
                // The lower bound -4.5 is a little below the grid's -4.48, and touchscreens never
                // count as inside, so they get no hover selector.
                bool insidegrid = transform.position.y >= -4.5f && transform.position.y <= 5.12f && transform.position.x >= -9.28f && transform.position.x <= 9.28f && Globals.touchscreen == false;
                if (insidegrid && type != -1) selector2.gameObject.SetActive(true);
                else if (selector2!= null)selector2.gameObject.SetActive(false);
                float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 mousepos = new Vector2(x, v.y);
                Vector2 gridpos = new Vector2(Mathf.Round(mousepos.x / 0.32f) * 0.32f, Mathf.Round(mousepos.y / 0.32f) * 0.32f);
                transform.position = gridpos;
                // The guide takes the look of whatever type is currently picked.
                ChangeTo(Globals.typeselected);
                if (Globals.typeselected >= 0) {
                    // A press starts a rectangle drag only when the mouse is left of x = 9.6 and
                    // above y = -5.4.
                    if (Input.GetMouseButtonDown(0) && !(mousepos.x >= 9.6f) && !(mousepos.y <= -5.4f))
                    {
                        guidedragging = true;
                        mousestartpos = transform.position;
                    }
                    // dir takes the sign of the raw offset, while size is then rounded to whole
                    // pairs of cells, so stamps are spaced two cells (0.64) apart.
                    Vector3 size = (transform.position - (Vector3)mousestartpos) / 0.32f;
                    Vector2 dir = new Vector2(size.x < 0 ? -1 : 1, size.y < 0 ? -1 : 1);
                    // Example: start (0,0), mouse at x = 1.0 gives round(1.5625) * 2 = 4 cells,
                    // later stamping at x = 0, 0.64 and 1.28.
                    size.x = Mathf.Round((transform.position.x - mousestartpos.x) / 0.32f / 2) * 2;
                    size.y = Mathf.Round((transform.position.y - mousestartpos.y) / 0.32f / 2) * 2;
                    if (guidedragging)
                    {
                        transform.position = mousestartpos + (Vector2)(size * 0.32f);
                        selector2.enabled = false;
                        Vector2 centre = (mousestartpos + (Vector2)transform.position) / 2;
                        // The selector spans the dragged distance plus one extra 0.64 piece, grown
                        // outward in the drag's direction; 4 cells wide gives 1.92.
                        Vector3 selectorsize = size * 0.32f + (Vector3)new Vector2(size.x <= 0 ? -0.64f : 0.64f, size.y <= 0 ? -0.64f : 0.64f);
                        SpriteRenderer spriteRenderer = (SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer));
                        spriteRenderer.size = (Vector2)selectorsize;
                        selector2.transform.position = centre;
                    }
                    else
                    {
                        selector2.enabled = true;
                        ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).size = new Vector2(0.64f, 0.64f);
                        selector2.transform.position = transform.position;
                    }
                    ColourRed(size, dir);
                    if (Input.GetMouseButtonUp(0) && guidedragging)
                    {
                        // Both loops include 0 and the far edge, so a drag of zero size still
                        // stamps one piece at the start cell.
                        for (int i = 0; (float)i <= size.x * dir.x; i += 2)
                        {
                            for (int j = 0; (float)j <= size.y * dir.y; j += 2)
                            {
                                // Same cell formula as UpdateSpaceTaken; for start (0,0) with i =
                                // 2, j = 0 this is 31 + 14 * 59 = 857.
                                float cell = Mathf.Round((mousestartpos.x + (float)i * 0.32f * dir.x + 9.28f)/0.32f) + Mathf.Round((mousestartpos.y + (float)j * 0.32f * dir.y + 4.48f) / 0.32f) * 59;
                                if (cell >= 0 && cell < Globals.spacetaken.Length) {
                                    if (Globals.spacetaken[(int)cell] && stillblock) {
                                        // Each occupied cell in the rectangle raises its own error
                                        // message, and the other cells are still filled.
                                        ShowErrorMessage("there is already a level piece there");
                                    }
                                    else
                                    {
                                        ((AudioSource)GameObject.Find("PlaceObjectSFX").GetComponent(typeof(AudioSource))).Play();
                                        // The clone copies the guide, so every guide-only flag
                                        // below must be reset to make it an ordinary placed editor
                                        // piece.
                                        clone = (BlockCode)Instantiate(gameObject).GetComponent(typeof(BlockCode));
                                        print(type);
                                        if (type == (int)BlockType.Messageblock) {
                                            // Hides all signpost text for two frames while the new
                                            // message piece appears, then shows only the new one.
                                            turnbackshutmessages = 2;
                                            Globals.shutmessages = true;
                                            messagetoclose = (SignpostCode)clone.transform.GetChild(0).GetChild(24).gameObject.GetComponent(typeof(SignpostCode));
                                        }
                                        clone.guide = false;
                                        clone.original = false;
                                        clone.dragging = false;
                                        clone.gridlines.SetActive(false);
                                        clone.editorblock = true;
                                        clone.planted = false;
                                        // On touchscreens each new piece starts selected, so the
                                        // next touch drags it into place.
                                        if (Globals.touchscreen) clone.selected = true;
                                        clone.transform.position = mousestartpos + new Vector2((float)i * 0.32f * dir.x, (float)j * 0.32f * dir.y);
                                        // Moving pieces remember where they sit relative to the
                                        // guide; dragging a placed piece later resets this to
                                        // zero.
                                        if (!stillblock) clone.offset = (Vector2)(clone.transform.position - transform.position); 
                                    }
                                }
                            }
                        }
                    }
                    if (!Input.GetMouseButton(0))
                    {
                        guidedragging = false;
                        // Releasing the button collapses the drag guide to zero scale.
                        dragguide.transform.localScale = Vector2.zero;
                    }
                    if (insidegrid)
                    {
                        // grida fades the grid lines in or out by 0.1 per frame, clamped to 0..1.
                        if (grida < 1) grida += 0.1f;
                        else grida = 1;
                    }
                }
                else if (grida > 0) grida -= 0.1f;
                else grida = 0;
                // Normally the guide's visuals are fully shown inside the grid and fully
                // transparent outside it.
                if (stopInvisibility < 0) {
                    Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach(SpriteRenderer child in InnerSpriteRenderers) {
                        float alpha = (!insidegrid ? 0 : 1);
                        Color color = child.color;
                        color.a = alpha;
                        child.color = color;
                        print(insidegrid);
                    }
                }
                else
                {
                    // Parking the guide at x = 999 each frame keeps it away from the grid;
                    // ResetEditorBlock sets 10, giving 11 such frames.
                    stopInvisibility--;
                    Vector3 pos = transform.position;
                    pos.x = 999;
                    transform.position = pos;
                }
                if (!insidegrid) if (grida > 0) grida -= 0.1f; else grida = 0;
            }
            else
            {
                if (original){
                    Component[] innerspriterenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach (SpriteRenderer child in innerspriterenderers) {
                        // A palette piece dims to half alpha while its type is the one picked.
                        float alpha = Globals.typeselected != type ? 1 : 0.5f;
                        Color color = child.color;
                        color.a = alpha;
                        child.color = color;
                    }
                }
                if (!original) {
                    Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach (SpriteRenderer child in InnerSpriteRenderers) {
                        Color color = child.color;
                        color.a = 1;
                        child.color = color;
                    }
                    if (grida > 0)grida -= 0.1f;else grida = 0;
                    if (dragging) 
                    {
                        offset = Vector2.zero;
                        if (!selected)
                        {
                            Color color = ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color;
                            color.a = 0.25f;
                            ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color = color;
                            if (!selector.activeSelf && Globals.touchscreen == false) selector.SetActive(true);
                        }
                        if (type == 26 && Application.loadedLevelName == "LevelEditor")
                        {
                            HelpBlockCode description = ((HelpBlockCode)GameObject.Find("HelpBlock").GetComponent(typeof(HelpBlockCode)));
                            description.rolled = true;
                            description.rolltext = "Level entrance\nthis is where the level will start";
                            description.rolltextlines = 2;
                        }
                        // dragoffset, taken at mouse-down, keeps the grab point under the cursor
                        // rather than jumping the piece's centre to it.
                        Vector2 dragpos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y) + dragoffset;
                        transform.position = new Vector2(Mathf.Round(dragpos.x / 0.32f) * 0.32f, Mathf.Round(dragpos.y / 0.32f) * 0.32f);
                        if (grida < 1)
                        {
                            grida += 0.1f;
                        }
                        else grida = 1;
                    }
                    if (!Input.GetMouseButton(0))
                    {
                        // Remembers whether this release ends a drag, because dragging is cleared
                        // before the bounds check below needs it.
                        bool dropped = dragging;
                        if (dragging)
                        {
                            dragging = false;
                            if (Globals.touchscreen) {
                                dontswitchback = true; selected = true; selector.SetActive(true);}
                            planted = false;
                            redo.actions.Clear();
                            redo.references.Clear();
                            // Records the delta back to the drag start; dragging from (0.64, 0) to
                            // (1.28, 0.32) pushes about "MovePiece|-0.64|-0.32".
                            undo.actions.Push("MovePiece|" + (startdragpos.x - transform.position.x) + "|" + (startdragpos.y - transform.position.y));
                            undo.references.Push(gameObject.name);
                            UpdateSpaceTaken(true);
                        }
                        // A piece dropped off the grid is removed, except the level entrance (type
                        // 26), which jumps to the origin instead.
                        if (transform.position.x < -9.28f || transform.position.x > 9.28f || transform.position.y < -4.48f || transform.position.y > 5.12f)
                        {
                            if (type == 26) transform.position = Vector2.zero;
                            else
                            {
                                UpdateSpaceTaken(false);
                                // The name pushed just above stays on the reference stack and
                                // pairs with the add action that replaces the popped move.
                                if (dropped) { undo.actions.Pop(); transform.position = startdragpos; AddPieceToUndoList(); } // undo puts it back where the drag began
                                Destroy(gameObject);
                            }
                        }
                    }
                    if (Globals.delete)
                    {
                        // When building, each piece writes itself out: moving, message and mace
                        // pieces append a record to Globals.extra with fields split by '}' and
                        // ended by '{', and other pieces put one letter into Globals.buildcode at
                        // their cell.
                        if (Globals.build)
                        {
                            float a = (transform.position.x + 9.28f) / 0.32f;
                            float b = (transform.position.y + 4.48f) / 0.32f;
                            // Unlike UpdateSpaceTaken, the sum is rounded once rather than each
                            // part, which gives the same cell for positions on the grid.
                            float cc = Mathf.Round(a + b * 59);
                            if (type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock)
                            {
                                MovingBlockCode piece = (MovingBlockCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(MovingBlockCode));
                                // Moving pieces save their path start, not the object's position,
                                // in grid units; a start of (0.64, -0.32) is saved as 2 and -1.
                                Globals.extra = Globals.extra + type + "}" + Mathf.Round(piece.startpos.x / 0.32f) + "}" + Mathf.Round(piece.startpos.y / 0.32f) + "}" + Mathf.Round(piece.endpos.x / 0.32f) + "}" + Mathf.Round(piece.endpos.y / 0.32f) + "{";
                            }
                            else if (type == (int)BlockType.Messageblock)
                            {
                                SignpostCode piece = (SignpostCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(SignpostCode));
                                Globals.extra = Globals.extra + type + "}" + Mathf.Round(transform.position.x / 0.32f) + "}" + Mathf.Round(transform.position.y / 0.32f) + "}" + piece.message + "{";
                            } else if (type == (int)BlockType.MaceSaw)
                            {
                                MaceCode piece = (MaceCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(MaceCode));
                                Globals.extra = Globals.extra + type + "}" + Mathf.Round(transform.position.x / 0.32f) + "}" + Mathf.Round(transform.position.y / 0.32f) + "}" + Mathf.Round(piece.endpos.x / 0.32f) + "}" + Mathf.Round(piece.endpos.y / 0.32f) + "{" ;
                            }
                            else Globals.buildcode[(int)(cc)] = string.Empty + Convert.ToChar(65 + type);
                        }
                        // While playing, only the pieces with extra records are removed; in the
                        // editor every piece is.
                        if (!Globals.playing || AbnormalBlock())
                        {
                            UpdateSpaceTaken(false);
                            Destroy(gameObject);
                        }
                    }
                }
            }
            // Grid lines reach at most half alpha and are switched off completely once grida hits
            // 0.
            float gridalpha = grida / 2;
            Color gridcolor = ((SpriteRenderer)gridlines.GetComponent(typeof(SpriteRenderer))).color;
            gridcolor.a = gridalpha;
            ((SpriteRenderer)gridlines.GetComponent(typeof(SpriteRenderer))).color = gridcolor;
            if (grida > 0 && !gridlines.activeSelf) gridlines.SetActive(true);
            if (grida <= 0 && gridlines.activeSelf) gridlines.SetActive(false);
        }
        // In the player level scene, pieces with extra records are removed on delete even on
        // frames the gated body above skips.
        if (Globals.delete && AbnormalBlock() && Application.loadedLevelName == "PlayerLevel")
        {
            UpdateSpaceTaken(false);
            print("DELETING");
            Destroy(gameObject);
        }
        if (type == (int)BlockType.Messageblock)
        {
            if (Application.loadedLevelName == "PlayerPackLevelSelect") sc = (SignpostCode)transform.GetComponentInChildren(typeof(SignpostCode));
            else sc = transform.GetChild(0).GetChild(24).GetComponent<SignpostCode>();
            if (sc.showing && Globals.shutmessages) sc.HideText();
        }
        // Runs every frame; it reaches 0 only two frames after OnMouseDown sets it to 2, ending
        // the hide-all period and reshowing this signpost.
        messagecloseturnback--;
        if (messagecloseturnback == 0)
        {
            Globals.shutmessages = false;
            sc.ShowText();
        }
    }
    /// <summary>
    /// Used to bring the guide's visuals back; the countdown keeps it off the grid for a few frames
    /// first.
    /// </summary>
    public virtual void ResetEditorBlock()
    {
        print("TRYING TO RESET");
        Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
        foreach(SpriteRenderer child in InnerSpriteRenderers) child.enabled = true;
        stopInvisibility = 10;
    }
    public virtual void ShowErrorMessage(string message) {
	((DialogOpen)GameObject.Find("DialogOpener").GetComponent(typeof(DialogOpen))).GenericOpen(message);}
    /// <summary>
    /// True for the types saved to Globals.extra, which need extra data beyond a cell letter.
    /// </summary>
    public virtual bool AbnormalBlock()
    {
        return (type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock || type == (int)BlockType.Messageblock || type == (int)BlockType.MaceSaw);
    }
    public virtual void OnMouseDown()
    {
        // Clicks only act on placed pieces while no palette type is picked.
        if (Globals.typeselected == -1)
        {
            dragging = true;
            dragoffset = (Vector2)(transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition));
            startdragpos = transform.position;
            // The cell is freed at drag start and marked again on drop.
            UpdateSpaceTaken(false);
            if (Globals.deleting) 
            {
                if (type != 26)
                {
                    UpdateSpaceTaken(false);
                    AddPieceToUndoList();
                    undo.references.Push(gameObject.name);
                    ((AudioSource)GameObject.Find("DeleteObjectSFX").GetComponent(typeof(AudioSource))).Play();
                    Destroy(gameObject);
                }
            }

            if (type == (int)BlockType.Messageblock)
            {
                SignpostCode child = transform.GetChild(0).GetChild(24).GetComponent<SignpostCode>();
                // Clicking a message piece toggles its text: it hides the text if shown, or hides
                // all signposts for two frames and then shows this one.
                if (child.showing) child.HideText();
                else
                {
                    Globals.shutmessages = true;
                    messagecloseturnback = 2;
                }
            }
        }
    }
    /// <summary>
    /// Pushes only the action string; callers push the matching object name onto undo.references
    /// themselves so the two stacks stay paired. Positions are world units, unlike the grid units
    /// used in build output.
    /// </summary>
    public virtual void AddPieceToUndoList()
    {
        if (type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock)
        {
            MovingBlockCode piece = (MovingBlockCode)transform.GetComponentsInChildren(typeof(MovingBlockCode))[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + transform.position.x + "|" + transform.position.y + "|" + piece.endpos.x + "|" + piece.endpos.y);
        }
        else if (type == (int)BlockType.MaceSaw)
        {
            MaceCode piece = (MaceCode)transform.GetComponentsInChildren(typeof(MaceCode))[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + transform.position.x + "|" + transform.position.y + "|" + piece.endpos.x + "|" + piece.endpos.y);
        }
        else if (type == (int)BlockType.Messageblock)
        {
            SignpostCode piece = (SignpostCode)transform.GetComponentsInChildren(typeof(SignpostCode))[0];
            undo.actions.Push("AddSignpostPiece|" + transform.position.x + "|" + transform.position.y + "|" + piece.message);
        }
        else undo.actions.Push("AddPiece|" + type + "|" + transform.position.x + "|" + transform.position.y);
        // Any new undoable change discards the redo history.
        redo.actions.Clear();
        redo.references.Clear();

    }
    public virtual void OnMouseOver()
    {
        if (type == 26 && Application.loadedLevelName == "LevelEditor")
        {
            HelpBlockCode description = ((HelpBlockCode)GameObject.Find("HelpBlock").GetComponent(typeof(HelpBlockCode)));
            description.rolled = true;
            description.rolltext = "Level entrance\nthis is where the level will start";
            description.rolltextlines = 2;
        }
        if (editorblock && !original) {
            // Right-clicking a placed piece deletes it the same way as a click in delete mode.
            if (Input.GetMouseButtonDown(1))
            {
                if (type != 26)
                {
                    UpdateSpaceTaken(false);
                    AddPieceToUndoList();
                    undo.references.Push(gameObject.name);
                    ((AudioSource)GameObject.Find("DeleteObjectSFX").GetComponent(typeof(AudioSource))).Play();
                    Destroy(gameObject);
                }
            }
                // A dim hover highlight appears only when nothing is picked, no button is held,
                // the piece isn't selected and input isn't a touchscreen.
                if (Globals.typeselected == -1 && !Input.GetMouseButton(0) && !selected && Globals.touchscreen == false)
            {
                selector.SetActive(true);
                float num = 0.5f;
                Color color = ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color;
                color.a = num;
                ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color = color;
            }
                }
    }
    public virtual void OnMouseExit()
    {
        if (!selected) selector.SetActive(false);
    }
    public virtual void ChangeTo(int inputtype)
    {
        // Rebuilding only on a real change avoids toggling children every frame while the guide
        // follows the mouse.
        if (type != inputtype)
        {
            type = inputtype;
            // Every visual under child 0 is hidden first, so at most one is active; a negative
            // type leaves all hidden.
            for (int i = 0; i < transform.GetChild(0).childCount; i++) transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            if (type >= 0) transform.GetChild(0).GetChild(type).gameObject.SetActive(true);
            // Inner colliders of the shown visual stay off, so the guide and palette pieces don't
            // collide with anything.
            Component[] componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
            foreach (Collider2D child in componenttodisable) child.enabled = false;
        }
    }
}
