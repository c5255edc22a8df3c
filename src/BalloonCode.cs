/*
 * Remembers the local position at Start; Reset moves the object back there and zeroes its
 * Rigidbody2D velocity.
 */
using UnityEngine;
using System;

[Serializable]
public class BalloonCode : MonoBehaviour
{
	public Rigidbody2D rb;
	Vector3 startpos;

	public virtual void Start(){
		rb = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		startpos = transform.localPosition;
	}

	public virtual void Reset(){
		transform.localPosition = startpos;
		rb.velocity = Vector2.zero;
	}
}
