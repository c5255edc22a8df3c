/*
 * Fades a menu button by its x position relative to the camera, and enables its collider only
 * while the button is to the right of the camera's centre.
 */
using UnityEngine;
using System;

[Serializable]
public class MenuButtonCode : MonoBehaviour {
	
	SpriteRenderer sr;
	BoxCollider2D col;
	
	public virtual void Start () {
		sr = (SpriteRenderer) GetComponent ( typeof ( SpriteRenderer ) );
		col = (BoxCollider2D) GetComponent ( typeof ( BoxCollider2D ) );
	}

	public virtual void Update () {
		// Alpha is (2x − camera x)/10 + 0.636, clamped to the range 0.2 to 1. For example, with
		// the button and camera both at 0 the alpha is 0.636, and with the camera at 10 it drops
		// to the 0.2 floor.
		var distalp = ( this.transform.position.x * 2 - Camera.main.transform.position.x ) / 10 + 0.636f;
		Color colour = sr.color;
		colour.a = distalp;
		sr.color = colour;
		var clampedalpha = ( sr.color.a <= 1 ) ? ( ( sr.color.a >= 0.2f ) ? sr.color.a : 0.2f ) : 1;
		colour = sr.color;
		colour.a = clampedalpha;
		sr.color = colour;
		if ( this.transform.position.x > Camera.main.transform.position.x ) {
			if ( !col.enabled )
				col.enabled = true;
		}
		else {
			if ( col.enabled )
				col.enabled = false;
		}
	}
}
