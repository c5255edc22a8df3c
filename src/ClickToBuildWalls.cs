/*
 * Builds a border of blocks around the editor area on click. The guide block is first set to type
 * 0, then cloned for each position; each copy is marked as a placed editor block and given its own
 * box collider.
 */
using UnityEngine;
using System;

[Serializable]
public class ClickToBuildWalls : MonoBehaviour
{
	public GameObject guideblock;
	
	public virtual void Start(){
	}
	
	public virtual void OnMouseDown(){
		((BlockCode)guideblock.GetComponent(typeof(BlockCode))).ChangeTo(0);
		BlockCode bc = null;
		
		// Even i from 0 to 58 gives 30 blocks per row, 0.64 apart, with x from -9.28 to 9.28.
		for(int i = 0; i < 59; i+=2){
			//put blocks at bottom
			bc = (BlockCode)Instantiate(guideblock,new Vector2(i *0.32f - 9.28f,-4.48f),Quaternion.identity).GetComponent(typeof(BlockCode));
			// Clears the guide and dragging state carried over from the template, so the copy
			// stays where it is placed.
			bc.guide = false;
			bc.original = false;
			bc.dragging = false;
			bc.gameObject.AddComponent(typeof(BoxCollider2D));
			bc.editorblock = true;
			
			//put blocks at top
			bc = (BlockCode)Instantiate(guideblock,new Vector2(i *0.32f - 9.28f,5.12f),Quaternion.identity).GetComponent(typeof(BlockCode));
			bc.guide = false;
			bc.original = false;
			bc.dragging = false;
			bc.gameObject.AddComponent(typeof(BoxCollider2D));
			bc.editorblock = true;
		}
		// Even i from 2 to 30 gives 15 blocks per side, with y from -4.48 to 4.48.
		for(int i = 2; i < 31; i+=2){
			//put blocks on left
			bc = (BlockCode)Instantiate(guideblock,new Vector2(-9.28f,i *0.32f - 5.12f),Quaternion.identity).GetComponent(typeof(BlockCode));
			bc.guide = false;
			bc.original = false;
			bc.dragging = false;
			bc.gameObject.AddComponent(typeof(BoxCollider2D));
			bc.editorblock = true;
			
			//put blocks on right
			bc = (BlockCode)Instantiate(guideblock,new Vector2(9.28f,i *0.32f - 5.12f),Quaternion.identity).GetComponent(typeof(BlockCode));
			bc.guide = false;
			bc.original = false;
			bc.dragging = false;
			bc.gameObject.AddComponent(typeof(BoxCollider2D));
			bc.editorblock = true;
		}
	}
	
	public virtual void Main(){
	}
}
