/*
 * Moves the object on a sine wave along each axis around offset, advancing each phase by speed
 * every frame, so the rate depends on the frame rate.
 */
using UnityEngine;
using System;

[Serializable]
public class Bob : MonoBehaviour
{
	public Vector2 speed;
	public Vector2 varience;
	float i;
	float j;
	public Vector2 startpos;
	public Vector2 offset;
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		i += speed.x;
		j += speed.y;
		transform.localPosition = new Vector2(varience.x * Mathf.Sin(i), varience.y * Mathf.Sin(j)) + offset;
	}
	
	public virtual void Main(){
	}
}
