/*
 * At Start, appends " (completed)" to the signpost message on this object when Globals reports the
 * named level as complete.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckIfComplete : MonoBehaviour
{
	public string level;

	public virtual void Start(){
		if(Globals.LevelComplete(level)){
			((SignpostCode)GetComponent(typeof(SignpostCode))).message += " (completed)";
		}
	}
	
	public virtual void Update(){

	}
	
	public virtual void Main(){
	}
}
