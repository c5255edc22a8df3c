/*
 * Clears saved progress through Globals whenever this object is clicked; its other methods do
 * nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class ClearProgressButton : MonoBehaviour
{
	public ClearProgressButton(){
	}
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
	}
	
	public virtual void OnMouseDown(){
		Globals.ClearProgress();
	}
	
	public virtual void Main(){
	}
}
