/*
 * On click, moves to the level at (10,10) by passing the coroutine the offset from the current
 * level, for example (2,-1) from (8,11). It does nothing if the player is already there.
 */
using UnityEngine;
using System;

[Serializable]
public class ClickToCentre : MonoBehaviour
{
	public ClickToChangeLevel changer;
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
	}
	
	public virtual void OnMouseDown(){
		ChangeToEntrance();
	}
	
	public virtual void ChangeToEntrance(){
		if(Globals.currentlevel != new Vector2(10,10)){
			StartCoroutine(changer.ChangeLevel(new Vector2(10 - Globals.currentlevel.x,10 - Globals.currentlevel.y)));
		}
	}
	
	public virtual void Main(){
	}
}
