/*
 * Slides the menu camera 10.8 units between two screens over 20 frames, shaped by an animation
 * curve, and moves the loader object along with it. GoForward and GoBackward start a slide. A
 * click more than one unit to the left of the camera's centre goes back when the camera is beyond
 * x 10. On 4:3 screens every position is offset by 2.4.
 */
using UnityEngine;
using System;

[Serializable]
public class MenuCamera : MonoBehaviour {
	
	public AnimationCurve curve;
	float i;
	float dist;
	bool forward;
	
	public GameObject loader;

	public float addition;

	public virtual void Start () {
		if ( Globals.is43 ) {
			addition = 2.4f;
			Vector3 position = this.transform.position;
			position.x = addition;
			this.transform.position = position;
		}
	}

	public virtual void Update () {
		if ( i > 0 ) {
			i -= 1;
			Vector3 position = this.transform.position;
			if ( forward )
				position.x = dist * curve.Evaluate ( 1 - i / 20 ) + addition;
			else
				position.x = dist * curve.Evaluate ( i / 20 ) + addition;
			this.transform.position = position;
			Vector3 loaderposition = loader.transform.position;
			loaderposition.x = transform.position.x;
			loader.transform.position = loaderposition;
		}
		if ( Input.GetMouseButtonDown ( 0 ) )
			if ( Camera.main.ScreenToWorldPoint ( Input.mousePosition ).x < Camera.main.transform.position.x - 1 )
				if ( this.transform.position.x > 10 )
					GoBackward ();
	}

	public virtual void GoForward () {
		i = 20;
		dist = 10.8f;
		forward = true;
	}

	public virtual void GoBackward () {
		i = 20;
		dist = 10.8f;
		forward = false;
	}
}
