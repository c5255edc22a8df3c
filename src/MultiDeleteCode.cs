/*
 * Box-deletes blocks in an editor. Dragging with the left button while Globals.deleting is set, or
 * with the right button otherwise, stretches this object between the press point and the mouse. On
 * release the trigger collider turns on, and every block it touches is logged for undo and
 * destroyed. Five frames later the collider turns off and the box is parked at x -50. Undo entries
 * are pipe-separated strings, and each block's name goes onto a parallel stack.
 */
using System;
public class MultiDeleteCode : UnityEngine.MonoBehaviour
{
	private bool dragging;
	
	private UnityEngine.Vector2 startpos;
	
	private int turnback = -1;
	
	public UndoCode undo;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		UnityEngine.Vector2 mouse;
		mouse = new UnityEngine.Vector2(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);
		// turnback counts down from 5 after release; at 0 the box is disabled and moved aside, and
		// below zero it has no further effect here.
		if (this.turnback == 0)
		{
			((UnityEngine.BoxCollider2D)this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = false;
			UnityEngine.Vector3 pos = this.transform.position;
			pos.x = -50;
			this.transform.position = pos;
		}
		this.turnback--;
		if (Globals.deleting)
		{
			if (!this.dragging && UnityEngine.Input.GetMouseButton(0))
			{
				this.startpos = mouse;
				this.dragging = true;
				((UnityEngine.BoxCollider2D)this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = false;
			}
			if (this.dragging)
			{
				this.transform.position = (mouse + this.startpos) / 2;
				// Scale is the drag size in 0.32 units, so a 0.96 by 0.64 drag gives (3, 2);
				// dragging left or down gives a negative scale.
				this.transform.localScale = (mouse - this.startpos) / 0.32f;
			}
			if (!UnityEngine.Input.GetMouseButton(0) && this.dragging)
			{
				this.dragging = false;
				((UnityEngine.BoxCollider2D)this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = true;
				this.turnback = 5;
			}
		}
		else
		{
			if (!this.dragging && UnityEngine.Input.GetMouseButton(1))
			{
				this.startpos = mouse;
				this.dragging = true;
				((UnityEngine.BoxCollider2D)this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = false;
			}
			if (this.dragging)
			{
				this.transform.position = (mouse + this.startpos) / 2;
				this.transform.localScale = (mouse - this.startpos) / 0.32f;
			}
			if (!UnityEngine.Input.GetMouseButton(1) && this.dragging)
			{
				this.dragging = false;
				((UnityEngine.BoxCollider2D)this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = true;
				this.turnback = 5;
			}
		}
	}
	
	public virtual void OnTriggerStay2D(UnityEngine.Collider2D coll)
	{
		this.trig(coll);
	}
	
	public virtual void OnTriggerEnter2D(UnityEngine.Collider2D coll)
	{
		this.trig(coll);
	}
	
	/// <summary>
	/// Enter and Stay both route here, so each block is logged and destroyed on its first contact.
	/// </summary>
	public virtual void trig(UnityEngine.Collider2D coll)
	{
		if (coll.gameObject.tag == "block")
		{
			this.AddPieceToUndoList(((BlockCode)coll.gameObject.GetComponent(typeof(BlockCode))).type, coll.gameObject);
			this.undo.references.Push(coll.gameObject.name);
			UnityEngine.Object.Destroy(coll.gameObject);
			((UnityEngine.AudioSource)UnityEngine.GameObject.Find("DeleteObjectSFX").GetComponent(typeof(UnityEngine.AudioSource))).Play();
		}
	}
	
	public virtual void UpdateSpaceTaken(bool input)
	{
		// Maps the position to a flat grid index: 0.32 steps from x -9.28 and y -4.48, with 59
		// cells per row, so (-8.96, -4.16) is 1 + 59 = 60.
		Globals.spacetaken[(int)(UnityEngine.Mathf.Round((this.transform.position.x + 9.28f) / 0.32f) + UnityEngine.Mathf.Round((this.transform.position.y + 4.48f) / 0.32f) * 59)] = input;
	}
	
	public virtual void AddPieceToUndoList(int type, UnityEngine.GameObject piece)
	{
		// Moving pieces record their end position and signposts their message; only the plain case
		// also frees its grid cell.
		if (type == (int)BlockType.FallingBlock || type == (int)BlockType.SideMoveBlock || type == (int)BlockType.BallMoveBlock)
		{
			MovingBlockCode mbc = (MovingBlockCode)piece.GetComponentsInChildren(typeof(MovingBlockCode))[0];
			this.undo.actions.Push("AddMovingPiece|" + type + "|" + piece.transform.position.x + "|" + piece.transform.position.y + "|" + mbc.endpos.x + "|" + mbc.endpos.y);
		}
		else
		{
			if (type == (int)BlockType.MaceSaw)
			{
				MaceCode mc = (MaceCode)piece.GetComponentsInChildren(typeof(MaceCode))[0];
				this.undo.actions.Push("AddMovingPiece|" + type + "|" + piece.transform.position.x + "|" + piece.transform.position.y + "|" + mc.endpos.x + "|" + mc.endpos.y);
			}
			else
			{
				if (type == (int)BlockType.Messageblock)
				{
					SignpostCode sc = (SignpostCode)piece.GetComponentsInChildren(typeof(SignpostCode))[0];
					this.undo.actions.Push("AddSignpostPiece|" + piece.transform.position.x + "|" + piece.transform.position.y + "|" + sc.message);
				}
				else
				{
					this.undo.actions.Push("AddPiece|" + type + "|" + piece.transform.position.x + "|" + piece.transform.position.y);
					Globals.spacetaken[(int)(UnityEngine.Mathf.Round((piece.transform.position.x + 9.28f) / 0.32f) + UnityEngine.Mathf.Round((piece.transform.position.y + 4.48f) / 0.32f) * 59)] = false;
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	public MultiDeleteCode()
	{
	}
}
