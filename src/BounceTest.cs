/*
 * Slides the object along x by five times the curve value, stepping the curve input by 0.01 every
 * frame.
 */
using UnityEngine;
using System;

[Serializable]
public class BounceTest : MonoBehaviour
{
	public AnimationCurve curve;
	public float i;
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		i += 0.01f;
		transform.position = new Vector3(5 * curve.Evaluate(i),transform.position.y,transform.position.z);
	}

	public virtual void Main(){
	}
}
