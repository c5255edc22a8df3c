/*
 * Replays level-editor actions stored as pipe-separated strings on a stack. Each action is paired,
 * by position, with an object name on a second stack. Every replayed action pushes its inverse
 * onto the undo component's stacks. A click pops one action and its name, parses the kind and
 * numbers, then moves, recreates or destroys the named block. Recreating clones the block prefab,
 * gives the clone the stored name so GameObject.Find can locate it later, and enables the child
 * for its block type. Plain single blocks also mark or clear their cell in Globals.spacetaken.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class RedoCode : MonoBehaviour
{
    /// <summary>
    /// Entries take the forms MovePiece|dx|dy, AddPiece|type|x|y,
    /// AddMovingPiece|type|x|y|endx|endy, AddSignpostPiece|x|y|message or RemovePiece|, and each
    /// must be pushed together with its name in references.
    /// </summary>
    public Stack actions;
    /// <summary>
    /// Object names, popped together with actions so the two stacks keep the same depth.
    /// </summary>
    public Stack references;
    /// <summary>
    /// Prefab cloned by each Load method.
    /// </summary>
    public GameObject block;
    /// <summary>
    /// Receives the inverse entries, always pushed as an action and a name together.
    /// </summary>
    public UndoCode undo;
    
    //initalize variables
    public RedoCode()
    {
        actions = new Stack();
        references = new Stack();
    }
    
    public void Start ()
    {
     
    }
    
    // changes the transparency if redo is accessible
    public void Update ()
    {
        if (actions.Count > 0)
        {
            Color tempColor = this.GetComponent<SpriteRenderer>().color;
            tempColor.a = 1;
            this.GetComponent<SpriteRenderer>().color = tempColor;
        }
        else
        {
            Color tempColor = this.GetComponent<SpriteRenderer>().color;
            tempColor.a = 0.5f;
            this.GetComponent<SpriteRenderer>().color = tempColor;
        }
    }
    
    public void OnMouseDown ()
    {
        // Set on every click, even when there is nothing to redo.
        Globals.typeselected = -1;
        //if the are any actions left to redo
        if (actions.Count > 0)
        {
            //pop off the top action and it's reference then parse the data
            var action = (string)actions.Pop();
            var reference = (string)references.Pop();
            // Splits on the '|' character; field 0 is the action kind, and the remaining fields
            // are read by position for each kind.
            var separated = action.Split("|"[0]);
            if (separated[0] == "MovePiece")
            {
                var x = float.Parse(separated[1]);
                var y = float.Parse(separated[2]);
                // x and y are a relative offset, so the inverse negates them: MovePiece|0.32|-0.64
                // pushes MovePiece|-0.32|0.64 onto undo.
                MovePiece(GameObject.Find(reference), x, y);
                //add an opposite action to the undo stack
                undo.actions.Push("MovePiece|" + (-x) + "|" + (-y));
                //push the same reference on 
                undo.references.Push(reference);
            }
            if (separated[0] == "AddPiece")
            {
                // Fields are type, x and y; the new block takes the popped name, so the
                // RemovePiece| inverse can find it by that name.
                AddPiece(reference, int.Parse(separated[1]), float.Parse(separated[2]), float.Parse(separated[3]));
                //add an opposite action to the undo stack
                undo.actions.Push("RemovePiece|");
                //push the same reference on
                undo.references.Push(reference);
            }
            if (separated[0] == "AddMovingPiece")
            {
                AddMovingPiece(reference, int.Parse(separated[1]), float.Parse(separated[2]), float.Parse(separated[3]), float.Parse(separated[4]), float.Parse(separated[5]));
                //add an opposite action to the undo stack
                undo.actions.Push("RemovePiece|");
                //push the same reference on
                undo.references.Push(reference);
            }
            if (separated[0] == "AddSignpostPiece")
            {
                AddSignpostPiece(reference, float.Parse(separated[1]), float.Parse(separated[2]), separated[3]);
                //add an opposite action to the undo stack
                undo.actions.Push("RemovePiece|");
                //push the same reference on
                undo.references.Push(reference);
            }
            if (separated[0] == "RemovePiece")
            {
                // The live object's BlockCode.type decides which Add entry is written, and its
                // type, position and endpoints are read before it is destroyed.
                var piece = GameObject.Find(reference);
                //before removing, add an opposite action to the undo stack
                AddPieceToUndoList(piece.GetComponent<BlockCode>().type,piece);
                RemovePiece(piece);
            }
        }
    }
    
    public void AddPieceToUndoList (int type, GameObject obj)
    {
        // Moving types and MaceSaw record start and end points, the message block records its
        // text, and other types record only type and position, in the formats OnMouseDown parses.
        if (type == (int)BlockType.FallingBlock||type == (int)BlockType.SideMoveBlock ||type == (int)BlockType.BallMoveBlock)
        {
            // Takes the first MovingBlockCode found on the object or its children.
            var script = obj.GetComponentsInChildren<MovingBlockCode>()[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + script.endpos.x + "|" + script.endpos.y);
        }
        else if (type == (int)BlockType.MaceSaw)
        {
            var script = obj.GetComponentsInChildren<MaceCode>()[0];
            undo.actions.Push("AddMovingPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + script.endpos.x + "|" + script.endpos.y);
        }
        else if(type == (int)BlockType.Messageblock)
        {
            var script = obj.GetComponentsInChildren<SignpostCode>()[0];
            undo.actions.Push("AddSignpostPiece|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + script.message);
        }
        else
            undo.actions.Push("AddPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y);
        //push the reference
        undo.references.Push(obj.name);
    }
    
    public void MovePiece (GameObject reference, float x, float y)
    {
        // A null or destroyed object converts to false, so nothing moves.
        if (reference)
        {
            //Remove the space the piece was occupying
            UpdateSpaceTaken(false, reference.transform.position);
            //Move the peice
            reference.transform.position += (Vector3)new Vector2(x,y);
            //Refind the peice that is being moved and add the space that it is now taking up
            UpdateSpaceTaken(true,reference.transform.position);
        }
    }
    
    public void AddPiece (string reference, int type, float x, float y)
    {
        // Only this Add path marks the grid, matching RemovePiece, which clears a cell only for
        // types other than the moving, mace and message types.
        UpdateSpaceTaken(true,new Vector2(x,y));
        LoadBlock(reference, type, x, y);
    }
    
    public void AddSignpostPiece (string reference, float x, float y, string message)
    {
        LoadMessageBlock(reference, new Vector2(x, y), message);
    }
    
    public void AddMovingPiece (string reference, int type, float x, float y, float endx, float endy)
    {
        LoadMovingBlock(reference, type, new Vector2(x,y), new Vector2(endx,endy));
    }
    
    public void RemovePiece (GameObject reference)
    {
        if (reference)
        {
            // Moving, mace and message blocks never mark the grid when added, so their cells are
            // left alone here.
            if(reference.GetComponent<BlockCode>().type != (int)BlockType.FallingBlock && reference.GetComponent<BlockCode>().type != (int)BlockType.BallMoveBlock && reference.GetComponent<BlockCode>().type != (int)BlockType.Messageblock && reference.GetComponent<BlockCode>().type != (int)BlockType.SideMoveBlock && reference.GetComponent<BlockCode>().type != (int)BlockType.MaceSaw)
            UpdateSpaceTaken(false, reference.transform.position);
            GameObject.Destroy(reference);
        }        
    }
    
    public void UpdateSpaceTaken (bool input, Vector2 pos)
    {
        // Maps a world position to a cell of 0.32 units, 59 cells per row, with the origin at
        // (-9.28, -4.48). For example, (0, 0) gives 29 + 14 * 59 = 855, and (-9.28, -4.48) gives
        // 0.
        Globals.spacetaken[(int)(Mathf.Round((pos.x + 9.28f) / 0.32f) + Mathf.Round((pos.y + 4.48f) / 0.32f) * 59)] = input;
    }
    
    //loads a block from the level editor
    public void LoadBlock (string reference, int blocktype, float x, float y)
    {
        GameObject newblock = null;
        BlockCode script = null;
        newblock = Instantiate(block);
        newblock.name = reference;
        newblock.transform.position = new Vector2(x,y);
        script = newblock.GetComponent<BlockCode>();
        // The same flag setup is repeated in LoadMovingBlock and LoadMessageBlock.
        script.placedbyundo = true;
        script.guide = false;
        script.original = false;
        script.dragging = false;
        script.gridlines.SetActive(false);
        script.editorblock = true;
        script.planted = true;
        script.type = blocktype;
        // The prefab's first child holds one child per block type, indexed by the type value, and
        // only the matching one is enabled.
        newblock.transform.GetChild(0).GetChild(script.type).gameObject.SetActive(true);
    }
    
    public void LoadMovingBlock(string reference, int blocktype, Vector2 startpos, Vector2 endpos)
    {
        GameObject newblock = Instantiate(block);
        newblock.name = reference;
        BlockCode script = newblock.GetComponent<BlockCode>();
        script.placedbyundo = true;
        script.guide = false;
        script.original = false;
        script.dragging = false;
        script.gridlines.SetActive(false);
        script.editorblock = true;
        script.planted = true;
        script.type = blocktype;
        newblock.transform.position = startpos;
        newblock.transform.GetChild(0).GetChild(script.type).gameObject.SetActive(true);
        if(blocktype != (int)BlockType.MaceSaw){
            MovingBlockCode movingscript = newblock.transform.GetChild(0).GetChild(script.type).gameObject.GetComponent<MovingBlockCode>();
            movingscript.showline = true;
            // endpos is an offset from startpos, so the path line is drawn to their sum.
            movingscript.DrawLineTo(startpos + endpos);
            movingscript.startpos = startpos;
            movingscript.endpos = endpos;
            // Velocity has magnitude speed along the endpos direction. For example, endpos (0,
            // 0.96) gives an angle of pi/2, where Cos returns a tiny nonzero value that the checks
            // below snap to 0.
            float angle = Mathf.Atan2(movingscript.endpos.y, movingscript.endpos.x);
            movingscript.velocity.x = movingscript.speed * Mathf.Cos(angle);
            movingscript.velocity.y = movingscript.speed * Mathf.Sin(angle);
            if(!(Mathf.Abs(movingscript.velocity.x) >= 0.0001f))
                movingscript.velocity.x = 0;
            if(!(Mathf.Abs(movingscript.velocity.y) >= 0.0001f))
                movingscript.velocity.y = 0;
        }
        else
        {
            // The mace gets its start and end points and a line, but no velocity is set here.
            MaceCode movingscript1 = newblock.transform.GetChild(0).GetChild(script.type).gameObject.GetComponent<MaceCode>();
            movingscript1.startpos = startpos;
            movingscript1.endpos = endpos;
            movingscript1.DrawLineTo(startpos + endpos);
        }
        
    }
    
    public void LoadMessageBlock(string reference, Vector2 startpos, string message)
    {
        GameObject newblock = Instantiate(block);
        newblock.name = reference;
        BlockCode script = newblock.GetComponent<BlockCode>();
        script.placedbyundo = true;
        script.guide = false;
        script.original = false;
        script.dragging = false;
        script.gridlines.SetActive(false);
        script.editorblock = true;
        script.planted = true;
        // Always uses the message type, since the signpost entry carries no type field.
        script.type = (int)BlockType.Messageblock;
        newblock.transform.position = startpos;
        newblock.transform.GetChild(0).GetChild(script.type).gameObject.SetActive(true);
        SignpostCode messagescript = newblock.transform.GetChild(0).GetChild(script.type).gameObject.GetComponent<SignpostCode>();
        messagescript.message = message;
    }
}
