/*
 * Undoes editor actions and feeds the inverse of each to the linked RedoCode. Actions are strings
 * of the form "Kind|arg|arg", kept in a stack parallel to references, which holds the block's
 * GameObject name; every push to one stack needs a matching push to the other. Undo runs on a
 * click or Cmd/Ctrl+Z, and the button shows half alpha when nothing is left. Recreated blocks
 * reuse their old names so later GameObject.Find calls still locate them.
 */
using System;    
using UnityEngine;
using System.Collections;

[Serializable]
public class UndoCode : MonoBehaviour
{
	public System.Collections.Stack actions;
	public System.Collections.Stack references;
	
	public GameObject block;
	public RedoCode redo;
	
	public UndoCode()
    {
		actions = new System.Collections.Stack();
		references = new System.Collections.Stack();
	}
	
	public virtual void  Start ()
	{
	}
	
	public virtual void  Update ()
	{
		if (actions.Count > 0) {
			Color tempColor = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer)))).color;
			tempColor.a = 1;
			((SpriteRenderer)(GetComponent(typeof(SpriteRenderer)))).color = tempColor;
		} else {
			Color tempColor = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer)))).color;
			tempColor.a = 0.5f;
			((SpriteRenderer)(GetComponent(typeof(SpriteRenderer)))).color = tempColor;
		}
		
		if (CmdPressed() && Input.GetKeyDown(KeyCode.Z)) Undo();
	}
	
	public virtual bool CmdPressed()
	{
		bool pressed = Input.GetKey(KeyCode.LeftCommand);
   		if(!pressed){
      		pressed = Input.GetKey(KeyCode.RightCommand);
   		}
		
		if(!pressed){
      		pressed = Input.GetKey(KeyCode.LeftControl);
   		}
		
		if(!pressed){
      		pressed = Input.GetKey(KeyCode.RightControl);
   		}
		
		return pressed;
	}
	
	public virtual void OnMouseDown()
	{
		Undo();
	}
	
	public virtual void  Undo ()
	{
		// Cleared even when the stack is empty.
		Globals.typeselected = -1;
		
		if (actions.Count > 0) {
			string action = ((string) actions.Pop());
			object reference = references.Pop();
			string[] actionparsed = action.Split("|"[0]);
			// Applies the stored offset and records its negation, e.g. "MovePiece|0.32|-0.64"
			// moves by (0.32, -0.64) and pushes "MovePiece|-0.32|0.64" to redo.
			if (actionparsed[0] == "MovePiece") {
				float x = float.Parse(actionparsed[1]);
				float y = float.Parse(actionparsed[2]);
				MovePiece(GameObject.Find(((string) reference)), x, y);
				redo.actions.Push("MovePiece|" + -x + "|" + -y);
				redo.references.Push(reference);
			}
			// Each Add case pushes RemovePiece with the same name, so redo finds the recreated
			// block via GameObject.Find.
			if (actionparsed[0] == "AddPiece") {
				AddPiece(((string) reference), int.Parse(actionparsed[1]), float.Parse(actionparsed[2]), float.Parse(actionparsed[3]));
				redo.actions.Push("RemovePiece|");
				redo.references.Push(reference);
			}
			if (actionparsed[0] == "AddMovingPiece") {
				AddMovingPiece(((string) reference), int.Parse(actionparsed[1]), float.Parse(actionparsed[2]), float.Parse(actionparsed[3]), float.Parse(actionparsed[4]), float.Parse(actionparsed[5]));
				redo.actions.Push("RemovePiece|");
				redo.references.Push(reference);
			}
			if (actionparsed[0] == "AddSignpostPiece") {
				AddSignpostPiece(((string) reference), float.Parse(actionparsed[1]), float.Parse(actionparsed[2]), actionparsed[3]);
				redo.actions.Push("RemovePiece|");
				redo.references.Push(reference);
			}
			// The block's data must be recorded into redo before RemovePiece destroys it.
			if (actionparsed[0] == "RemovePiece") {
				GameObject obj = GameObject.Find(((string) reference));
				AddPieceToRedoList(((BlockCode)(obj.GetComponent(typeof(BlockCode)))).type, obj);
				RemovePiece(obj);
			}
		}
	}
	
	/// <summary>
	/// Serializes a block so redo can rebuild it. Moving and mace types store start position and
	/// endpos, which LoadMovingBlock treats as an offset from the start; message blocks store their
	/// text; other types store only type and position.
	/// </summary>
	public virtual void AddPieceToRedoList(int type, GameObject obj)
	{
		if (type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock) {
			MovingBlockCode mbc = ((MovingBlockCode)(obj.GetComponentsInChildren(typeof(MovingBlockCode))[0]));
			redo.actions.Push("AddMovingPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + mbc.endpos.x + "|" + mbc.endpos.y);
		} else if (type == (int)BlockType.MaceSaw) {
			MaceCode mc = ((MaceCode)(obj.GetComponentsInChildren(typeof(MaceCode))[0]));
			redo.actions.Push("AddMovingPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + mc.endpos.x + "|" + mc.endpos.y);
		} else if (type == (int)BlockType.Messageblock) {
			SignpostCode sc = ((SignpostCode)(obj.GetComponentsInChildren(typeof(SignpostCode))[0]));
			redo.actions.Push("AddSignpostPiece|" + obj.transform.position.x + "|" + obj.transform.position.y + "|" + sc.message);
		} else redo.actions.Push("AddPiece|" + type + "|" + obj.transform.position.x + "|" + obj.transform.position.y);
		
		redo.references.Push(obj.name);
	}
	
	/// <summary>
	/// Clears the grid cell at the old position and marks the one at the new position.
	/// </summary>
	public virtual void  MovePiece (GameObject reference, float x, float y)
	{
		if (reference) {
			UpdateSpaceTaken(false, new Vector2(reference.transform.position.x, reference.transform.position.y));
			reference.transform.position = reference.transform.position + (Vector3)new Vector2(x, y);
			UpdateSpaceTaken(true, new Vector2(reference.transform.position.x, reference.transform.position.y));
		}
	}
	
	/// <summary>
	/// Only plain blocks mark the grid; moving, mace and message blocks never occupy spacetaken
	/// cells, matching RemovePiece, which clears cells only for plain types.
	/// </summary>
	public virtual void  AddPiece (string reference, int type, float x, float y)
	{
		UpdateSpaceTaken(true, new Vector2(x, y));
		LoadBlock(reference, type, x, y);
	}
	
	public virtual void  AddSignpostPiece (string reference, float x, float y, string message)
	{
		LoadMessageBlock(reference, new Vector2(x, y), message);
	}
	
	public virtual void  AddMovingPiece (string reference, int type, float x, float y, float endx, float endy)
	{
		LoadMovingBlock(reference, type, new Vector2(x, y), new Vector2(endx, endy));
	}
	
	public virtual void  RemovePiece (GameObject reference)
	{
		if (reference) {
			int type = ((BlockCode)(reference.GetComponent(typeof(BlockCode)))).type;
			if (type != (int)BlockType.FallingBlock && type != (int)BlockType.SideMoveBlock && type != (int)BlockType.Messageblock && type != (int)BlockType.BallMoveBlock && type != (int)BlockType.MaceSaw) UpdateSpaceTaken(false, new Vector2(reference.transform.position.x, reference.transform.position.y));
			Destroy(reference);
		}
	}
	
	/// <summary>
	/// Grid of 0.32-unit cells, 59 per row, origin (-9.28, -4.48); pos must land inside spacetaken.
	/// E.g. (0, 0) gives 29 + 14 * 59 = 855.
	/// </summary>
	public virtual void  UpdateSpaceTaken (bool input, Vector2 pos)
	{
		Globals.spacetaken[(int) (Mathf.Round((pos.x + 9.28f) / 0.32f) + Mathf.Round((pos.y + 4.48f) / 0.32f) * 59)] = input;
	}
	
	/// <summary>
	/// Instantiates the block prefab under the given name in the state of a planted editor block;
	/// the type is also the index of the child to activate under child 0.
	/// </summary>
	public virtual void  LoadBlock (string reference, int blocktype, float x, float y)
	{
		GameObject obj = null;
		BlockCode bc = null;
		
		obj = UnityEngine.Object.Instantiate(block);
		obj.name = reference;
		obj.transform.position = new Vector2(x, y);
		bc = ((BlockCode)(obj.GetComponent(typeof(BlockCode))));
		
		bc.placedbyundo = true;
		
		bc.guide = false;
		bc.original = false;
		bc.dragging = false;
		bc.gridlines.SetActive(false);
		bc.editorblock = true;
		bc.planted = true;
		
		bc.type = blocktype;
		obj.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);
	}
	
	public virtual void  LoadMovingBlock (string reference, int blocktype, Vector2 startpos, Vector2 endpos)
	{
		GameObject obj = UnityEngine.Object.Instantiate(block);
		obj.name = reference;
		
		BlockCode bc = ((BlockCode)(obj.GetComponent(typeof(BlockCode))));
		bc.placedbyundo = true;
		
		bc.guide = false;
		bc.original = false;
		bc.dragging = false;
		bc.gridlines.SetActive(false);
		bc.editorblock = true;
		bc.planted = true;
		bc.type = blocktype;
		
		obj.transform.position = startpos;
		
		obj.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);
		
		if (blocktype != (int)BlockType.MaceSaw) {
			
			MovingBlockCode mbc = ((MovingBlockCode)(obj.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(MovingBlockCode))));
			
			mbc.showline = true;
			mbc.DrawLineTo(startpos + endpos);
			
			mbc.startpos = startpos;
			mbc.endpos = endpos;
			// Velocity points along endpos with magnitude speed. For endpos (0, 1.28) the angle is
			// about pi/2; cos then returns about -4e-8 rather than 0, and the threshold below
			// clears such residue.
			float angle = Mathf.Atan2(mbc.endpos.y, mbc.endpos.x);
			mbc.velocity.x = mbc.speed * Mathf.Cos(angle);
			mbc.velocity.y = mbc.speed * Mathf.Sin(angle);
			if (Mathf.Abs(mbc.velocity.x) < 0.0001f) mbc.velocity.x = 0;
			if (Mathf.Abs(mbc.velocity.y) < 0.0001f) mbc.velocity.y = 0;
			
		} else {
			
			MaceCode mc = ((MaceCode)(obj.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(MaceCode))));
			
			mc.startpos = startpos;
			mc.endpos = endpos;
			
			mc.DrawLineTo(startpos + endpos);
		}
	}
	
	public virtual void  LoadMessageBlock (string reference, Vector2 startpos, string message)
	{
		GameObject obj = UnityEngine.Object.Instantiate(block);
		obj.name = reference;
		
		BlockCode bc = ((BlockCode)(obj.GetComponent(typeof(BlockCode))));
		bc.placedbyundo = true;
		
		bc.guide = false;
		bc.original = false;
		bc.dragging = false;
		bc.gridlines.SetActive(false);
		bc.editorblock = true;
		bc.planted = true;
		bc.type = (int)BlockType.Messageblock;
		
		obj.transform.position = startpos;
		
		obj.transform.GetChild(0).GetChild(bc.type).gameObject.SetActive(true);
		
		SignpostCode sc = ((SignpostCode)(obj.transform.GetChild(0).GetChild(bc.type).gameObject.GetComponent(typeof(SignpostCode))));
		sc.message = message;
	}
	public void  Main ()
	{
	}
}
