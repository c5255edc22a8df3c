/*
 * Destroys this block as soon as the current level differs from the level recorded at Start.
 */
using UnityEngine;
using System;

[Serializable]
public class BoundaryBlockCode : MonoBehaviour
{
	Vector2 mycoords;
	
	public virtual void Start(){
		mycoords = Globals.currentlevel;
	}
	
	public virtual void Update(){
		if(Globals.currentlevel != mycoords){
			GameObject.Destroy(gameObject);
		}
	}
	
	public virtual void Main(){
	}
}
