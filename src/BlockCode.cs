using System;
using UnityEngine;


[Serializable]
public class BlockCode : MonoBehaviour
{
    public bool original;
    public bool dragging;
    public GameObject inner;
    public int type = 1;
    public GameObject gridlines;
    public bool guide;
    float grida;
    BlockCode clone;
    public bool editorblock;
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
    Vector2 currentroom = new Vector2(20, 20);
    bool innercolliders = true;
    UndoCode undo;
    RedoCode redo;
    Vector2 startdragpos;
    public bool placedbyundo;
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
    public int stopInvisibility;
    public virtual void Start ()
    {
        if (Application.loadedLevelName == "LevelEditor") 
	{
            selector2 = ((EditorCam)Camera.main.GetComponent(typeof(EditorCam))).selector;
            ReferenceHolder referenceholder = ((ReferenceHolder)GameObject.Find("ReferenceHolder").GetComponent(typeof(ReferenceHolder)));
            undo = ((UndoCode)referenceholder.undo.GetComponent(typeof(UndoCode)));
            redo = ((RedoCode)referenceholder.redo.GetComponent(typeof(RedoCode)));
        }
        selector = transform.GetChild(3).gameObject;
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
        float num = UnityEngine.Random.value * 0.01f;
        Vector3 v = transform.position;
        v.z = num;
        transform.position = v;
        if (!Globals.playing && !selected) UpdateSpaceTaken(true);
    }
    public virtual void UpdateSpaceTaken (bool input)
    {
        float a = Mathf.Round((transform.position.x+9.28f)/0.32f)+Mathf.Round((transform.position.y+4.48f)/0.32f)*59;
        if (a >= 0 && a < Globals.spacetaken.Length) Globals.spacetaken[(int)a] = input;
    }
    public virtual void ColourRed(Vector2 size, Vector2 dir)
    {
        float a = Mathf.Round((transform.position.x + 9.28f) / 0.32f) + Mathf.Round((transform.position.y + 4.48f) / 0.32f) * 59;
        if (a >= 0 && a < Globals.spacetaken.Length)
        {
            print(Globals.spacetaken[(int)a]);
            if (Globals.spacetaken[(int)a] && stillblock) ((SpriteRenderer)((Component)selector2).GetComponent(typeof(SpriteRenderer))).color = new Color(1, 0, 0, 0.7f);
            else ((SpriteRenderer)((Component)selector2).GetComponent(typeof(SpriteRenderer))).color = new Color(1, 1, 1, 0.7f);
        }
        
    }
    public virtual void Update ()
    {
        SignpostCode child5 = null;
        if (!Globals.playing || currentroom != Globals.currentlevel)
        {
            currentroom = Globals.currentlevel;
            if (!Globals.playing)
            {
                float num0 = (0.5f + 0.25f * Mathf.Sin(selectorflash));
                Color color = ((SpriteRenderer)((Component)selector2).GetComponent(typeof(SpriteRenderer))).color;
                color.a = num0;
                ((SpriteRenderer)((Component)selector2).GetComponent(typeof(SpriteRenderer))).color = color;
                selectorflash += 0.2f;
            }
            if (selected)
            {
                float num1 = (0.5f + 0.25f * Mathf.Sin(selectorflash));
                Color color3 = ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color;
                color3.a = num1;
                ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color = color3;
                print(((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color.a);
                if (Input.GetMouseButtonDown(0)){
                    selectstartmouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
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
                    if (!dontswitchback) Globals.typeselected = type;
                    dontswitchback = false;
                    selector.SetActive(false);
                }
                
            }
            else
            {
                if ((type == 18 || type == 20 || type == 27 || type == 37) && !original && !planted)
                {
                    if (!dragging && transform.position.y >= -4.48f) Globals.typeselected = -1;
                    if (Input.GetMouseButtonDown(0) && Globals.touchscreen==false || Input.GetMouseButtonUp(0)) planted = true;
                }
                else
                {
                    if (!planted && type == 24) Globals.typeselected = -1;
                    planted = true;
                }
            }
            if (turnbackshutmessages > -1) turnbackshutmessages--;
            if (turnbackshutmessages == 0)
            {
                Globals.shutmessages = false;
                messagetoclose.ShowText();
            }
            if (type == 26) this.gameObject.tag = "notblock";
            else this.gameObject.tag = "block";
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
                        foreach (Collider2D child2 in componenttodisable) child2.enabled = true;
                    }
                }
                else if (innercolliders)
                {
                    innercolliders = false;
                    Component[] componenttodisable = GetComponentsInChildren(typeof(Collider2D));
                    foreach (Collider2D child3 in componenttodisable) child3.enabled = true;
                    componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
                    foreach (Collider2D child4 in componenttodisable) child4.enabled = false;
                }
            }
            stillblock = type != 18 && type != 20 && type != 27 && type != 37;

            if (guide) {
                bool insidegrid = transform.position.y >= -4.5f && transform.position.y <= 5.12f && transform.position.x >= -9.28f && transform.position.x <= 9.28f && Globals.touchscreen == false;
                if (insidegrid && type != -1) ((MonoBehaviour)selector2).gameObject.SetActive(true);
                else if (selector2!= null)((MonoBehaviour)selector2).gameObject.SetActive(false);
                float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                Camera main = Camera.main;
                Vector3 mousePosition = Input.mousePosition;
                Vector3 v = main.ScreenToWorldPoint(mousePosition);
                Vector2 vector25 = new Vector2(x, v.y);
                Vector2 vector2 = new Vector2(Mathf.Round(vector25.x / 0.32f) * 0.32f, Mathf.Round(vector25.y / 0.32f) * 0.32f);
                transform.position = vector2;
                ChangeTo(Globals.typeselected);
                if (Globals.typeselected >= 0) {
                    if (Input.GetMouseButtonDown(0) && !(vector25.x >= 9.6f) && !(vector25.y <= -5.4f))
                    {
                        guidedragging = true;
                        mousestartpos = transform.position;
                    }
                    Vector3 vector26 = (transform.position - (Vector3)mousestartpos) / 0.32f;
                    Vector2 dir = new Vector2(vector26.x < 0 ? -1 : 1, vector26.y < 0 ? -1 : 1);
                    vector26.x = Mathf.Round((transform.position.x - mousestartpos.x) / 0.32f / 2) * 2;
                    vector26.y = Mathf.Round((transform.position.y - mousestartpos.y) / 0.32f / 2) * 2;
                    if (guidedragging)
                    {
                        transform.position = mousestartpos + (Vector2)(vector26 * 0.32f);
                        ((Behaviour)selector2).enabled = false;
                        Vector2 vector27 = (mousestartpos + (Vector2)transform.position) / 2;
                        Vector3 vector28 = vector26 * 0.32f + (Vector3)new Vector2(vector26.x <= 0 ? -0.64f : 0.64f, vector26.y <= 0 ? -0.64f : 0.64f);
                        SpriteRenderer spriteRenderer = (SpriteRenderer)((Component)selector2).GetComponent(typeof(SpriteRenderer));
                        spriteRenderer.size = (Vector2)vector28;
                        selector2.transform.position = vector27;
                    }
                    else
                    {
                        ((Behaviour)selector2).enabled = true;
                        ((SpriteRenderer)selector2.GetComponent(typeof(SpriteRenderer))).size = new Vector2(0.64f, 0.64f);
                        selector2.transform.position = transform.position;
                    }
                    ColourRed(vector26, dir);
                    if (Input.GetMouseButtonUp(0) && guidedragging)
                    {
                        for (int i = 0; (float)i <= vector26.x * dir.x; i += 2)
                        {
                            for (int j = 0; (float)j <= vector26.y * dir.y; j += 2)
                            {
                                float num = Mathf.Round((mousestartpos.x + (float)i * 0.32f * dir.x + 9.28f)/0.32f) + Mathf.Round((mousestartpos.y + (float)j * 0.32f * dir.y + 4.48f) / 0.32f) * 59;
                                if (num >= 0 && num < Globals.spacetaken.Length) {
                                    if (Globals.spacetaken[(int)num] && stillblock) {
                                        ShowErrorMessage("there is already a level piece there");
                                    }
                                    else
                                    {
                                        ((AudioSource)GameObject.Find("PlaceObjectSFX").GetComponent(typeof(AudioSource))).Play();
                                        clone = (BlockCode)Instantiate(gameObject).GetComponent(typeof(BlockCode));
                                        print(type);
                                        if (type == 24) {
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
                                        if (Globals.touchscreen) clone.selected = true;
                                        clone.transform.position = mousestartpos + new Vector2((float)i * 0.32f * dir.x, (float)j * 0.32f * dir.y);
                                        if (!stillblock) clone.offset = (Vector2)(clone.transform.position - transform.position); 
                                    }
                                }
                            }
                        }
                    }
                    if (!Input.GetMouseButton(0))
                    {
                        guidedragging = false;
                        dragguide.transform.localScale = Vector2.zero;
                    }
                    if (insidegrid)
                    {
                        if (grida < 1) grida += 0.1f;
                        else grida = 1;
                    }
                }
                else if (grida > 0) grida -= 0.1f;
                else grida = 0;
                if (stopInvisibility < 0) {
                    Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach(SpriteRenderer child in InnerSpriteRenderers) {
                        float num11 = (!insidegrid ? 0 : 1);
                        Color color12 = child.color;
                        color12.a = num11;
                        child.color = color12;
                        print(insidegrid);
                    }
                }
                else
                {
                    stopInvisibility--;
                    Vector3 vector32 = transform.position;
                    vector32.x = 999;
                    transform.position = vector32;
                }
                if (!insidegrid) if (grida > 0) grida -= 0.1f; else grida = 0;
            }
            else
            {
                if (original){
                    Component[] innerspriterenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach (SpriteRenderer child in innerspriterenderers) {
                        float num3 = Globals.typeselected != type ? 1 : 0.5f;
                        Color color5 = child.color;
                        color5.a = num3;
                        child.color = color5;
                    }
                }
                if (!original) {
                    Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
                    foreach (SpriteRenderer child in InnerSpriteRenderers) {
                        Color color7 = child.color;
                        color7.a = 1;
                        child.color = color7;
                    }
                    if (grida > 0)grida -= 0.1f;else grida = 0;
                    if (dragging) 
                    {
                        offset = Vector2.zero;
                        if (!selected)
                        {
                            Color color9 = ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color;
                            color9.a = 0.25f;
                            ((SpriteRenderer)selector.GetComponent(typeof(SpriteRenderer))).color = color9;
                            if (!selector.activeSelf && Globals.touchscreen == false) selector.SetActive(true);
                        }
                        if (type == 26 && Application.loadedLevelName == "LevelEditor")
                        {
                            HelpBlockCode description = ((HelpBlockCode)GameObject.Find("HelpBlock").GetComponent(typeof(HelpBlockCode)));
                            description.rolled = true;
                            description.rolltext = "Level entrance\nthis is where the level will start";
                            description.rolltextlines = 2;
                        }
                        Vector2 vector20 = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y) + dragoffset;
                        transform.position = new Vector2(Mathf.Round(vector20.x / 0.32f) * 0.32f, Mathf.Round(vector20.y / 0.32f) * 0.32f);
                        if (grida < 1)
                        {
                            grida += 0.1f;
                        }
                        else grida = 1;
                    }
                    if (!Input.GetMouseButton(0))
                    {
                        bool dropped = dragging;
                        if (dragging)
                        {
                            dragging = false;
                            if (Globals.touchscreen) {
                                dontswitchback = true; selected = true; selector.SetActive(true);}
                            planted = false;
                            redo.actions.Clear();
                            redo.references.Clear();
                            undo.actions.Push("MovePiece|" + (startdragpos.x - transform.position.x) + "|" + (startdragpos.y - transform.position.y));
                            undo.references.Push(gameObject.name);
                            UpdateSpaceTaken(true);
                        }
                        if (transform.position.x < -9.28f || transform.position.x > 9.28f || transform.position.y < -4.48f || transform.position.y > 5.12f)
                        {
                            if (type == 26) transform.position = Vector2.zero;
                            else
                            {
                                UpdateSpaceTaken(false);
                                if (dropped) { undo.actions.Pop(); transform.position = startdragpos; AddPieceToUndoList(); } // undo puts it back where the drag began
                                Destroy(gameObject);
                            }
                        }
                    }
                    if (Globals.delete)
                    {
                        if (Globals.build)
                        {
                            float a = (transform.position.x + 9.28f) / 0.32f;
                            float b = (transform.position.y + 4.48f) / 0.32f;
                            float cc = (float)Mathf.Round((float)(a + b * 59));
                            if (type == 18 || type == 20 || type == 27)
                            {
                                MovingBlockCode piece = (MovingBlockCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(MovingBlockCode));
                                Globals.extra = Globals.extra + type + "}" + (float)Mathf.Round((float)(piece.startpos.x / 0.32f)) + "}" + (float)Mathf.Round((float)(piece.startpos.y / 0.32f)) + "}" + (float)Mathf.Round((float)(piece.endpos.x / 0.32f)) + "}" + (float)Mathf.Round((float)(piece.endpos.y / 0.32f)) + "{";
                            }
                            else if (type == 24)
                            {
                                SignpostCode piece = (SignpostCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(SignpostCode));
                                Globals.extra = Globals.extra + type + "}" + (float)Mathf.Round((float)(transform.position.x / 0.32f)) + "}" + (float)Mathf.Round((float)(transform.position.y / 0.32f)) + "}" + piece.message + "{";
                            } else if (type == 37)
                            {
                                MaceCode piece = (MaceCode)transform.GetChild(0).GetChild(type).gameObject.GetComponent(typeof(MaceCode));
                                Globals.extra = Globals.extra + type + "}" + (float)Mathf.Round((float)(transform.position.x / 0.32f)) + "}" + (float)Mathf.Round((float)(transform.position.y / 0.32f)) + "}" + (float)Mathf.Round((float)(piece.endpos.x / 0.32f)) + "}" + (float)Mathf.Round((float)(piece.endpos.y / 0.32f)) + "{" ;
                            }
                            else Globals.buildcode[(int)(cc)] = string.Empty + Convert.ToChar(65 + type);
                        }
                        if (!Globals.playing || AbnormalBlock())
                        {
                            UpdateSpaceTaken(false);
                            Destroy(gameObject);
                        }
                    }
                }
            }
            float num12 = grida / 2;
            Color color11 = ((SpriteRenderer)gridlines.GetComponent(typeof(SpriteRenderer))).color;
            color11.a = num12;
            ((SpriteRenderer)gridlines.GetComponent(typeof(SpriteRenderer))).color = color11;
            if (grida > 0 && !gridlines.activeSelf) gridlines.SetActive(true);
            if (grida <= 0 && gridlines.activeSelf) gridlines.SetActive(false);
        }
        if (Globals.delete && AbnormalBlock() && Application.loadedLevelName == "PlayerLevel")
        {
            UpdateSpaceTaken(false);
            print("DELETING");
            Destroy(gameObject);
        }
        if (type == 24)
        {
            if (Application.loadedLevelName == "PlayerPackLevelSelect") child5 = (SignpostCode)transform.GetComponentInChildren(typeof(SignpostCode));
            else child5 = transform.GetChild(0).GetChild(24).GetComponent<SignpostCode>();
            if (child5.showing && Globals.shutmessages) child5.HideText();
        }
        messagecloseturnback--;
        if (messagecloseturnback == 0)
        {
            Globals.shutmessages = false;
            child5.ShowText();
        }
    }
    public virtual void ResetEditorBlock()
    {
        print("TRYING TO RESET");
        Component[] InnerSpriteRenderers = inner.GetComponentsInChildren(typeof(SpriteRenderer));
        foreach(SpriteRenderer child in InnerSpriteRenderers) child.enabled = true;
        stopInvisibility = 10;
    }
    public virtual void ShowErrorMessage(string message) {
	((DialogOpen)GameObject.Find("DialogOpener").GetComponent(typeof(DialogOpen))).GenericOpen(message);}
    public virtual bool AbnormalBlock()
    {
        return (type == 18 || type == 20 || type == 27 || type == 24 || type == 37);
    }
    public virtual void OnMouseDown()
    {
        if (Globals.typeselected == -1)
        {
            dragging = true;
            dragoffset = (Vector2)(transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition));
            startdragpos = transform.position;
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

            if (type == 24)
            {
                SignpostCode child = (SignpostCode)transform.GetChild(0).GetChild(24).GetComponent<SignpostCode>();
                if (child.showing) child.HideText();
                else
                {
                    Globals.shutmessages = true;
                    messagecloseturnback = 2;
                }
            }
        }
    }
    public virtual void AddPieceToUndoList()
    {
        if (type == 18 || type == 20 || type == 27)
        {
            MovingBlockCode piece = (MovingBlockCode)transform.GetComponentsInChildren(typeof(MovingBlockCode))[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + transform.position.x + "|" + transform.position.y + "|" + piece.endpos.x + "|" + piece.endpos.y);
        }
        else if (type == 37)
        {
            MaceCode piece = (MaceCode)transform.GetComponentsInChildren(typeof(MaceCode))[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + transform.position.x + "|" + transform.position.y + "|" + piece.endpos.x + "|" + piece.endpos.y);
        }
        else if (type == 24)
        {
            SignpostCode piece = (SignpostCode)transform.GetComponentsInChildren(typeof(SignpostCode))[0];
            undo.actions.Push("AddSignpostPiece|" + transform.position.x + "|" + transform.position.y + "|" + piece.message);
        }
        else undo.actions.Push("AddPiece|" + type + "|" + transform.position.x + "|" + transform.position.y);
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
        if (type != inputtype)
        {
            type = inputtype;
            for (int i = 0; i < ((Component)this).transform.GetChild(0).childCount; i++) ((Component)((Component)this).transform.GetChild(0).GetChild(i)).gameObject.SetActive(false);
            if (type >= 0) ((Component)((Component)this).transform.GetChild(0).GetChild(type)).gameObject.SetActive(true);
            Component[] componenttodisable = inner.GetComponentsInChildren(typeof(Collider2D));
            foreach (Collider2D child in componenttodisable) child.enabled = false;
        }
    }
}
