/*
 * Steps every listed block's type by amount on click, and hides and disables this control whenever
 * a further step would leave the valid range of types.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeType : MonoBehaviour
{
	public BlockCode[] blocks;
	public int amount = 1;
	
	public virtual void Start(){
		// Reapplies each block's current type so its appearance matches it from the start.
		foreach(BlockCode bc in blocks){
			bc.ChangeTo(bc.type);
		}
	}
	
	public virtual void Update(){
		((Collider2D)GetComponent(typeof(Collider2D))).enabled = true;
		Color c = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
		c.a = 1;
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = c;

		foreach(BlockCode bc in blocks){
			// Type -1 is below the range: with amount -1, any block at type 0 hides the control.
			if(bc.type + amount == -1){
				((Collider2D)GetComponent(typeof(Collider2D))).enabled = false;
				c = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
				c.a = 0;
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = c;
			}
			// The upper bound is the child count of the first block's first child; with 5 children
			// and amount 1, a block at type 4 hides the control.
			if(bc.type + amount == blocks[0].transform.GetChild(0).childCount){
				((Collider2D)GetComponent(typeof(Collider2D))).enabled = false;
				c = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
				c.a = 0;
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = c;
			}
		}
	}
	
	public virtual void OnMouseDown(){
		foreach(BlockCode bc in blocks){
			bc.ChangeTo(bc.type + amount);
		}
	}
	
	public virtual void Main(){
	}
}
