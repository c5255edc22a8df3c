/*
 * Each frame sets the main camera's orthographic size from the screen aspect, pins the camera at
 * (0, -8), sets Globals.stillCamera and logs the accelerometer.
 */
using System;    
using UnityEngine;

[Serializable]
public class ZoomOutForPortrait : MonoBehaviour
{
	public virtual void  Start ()
	{
		
	}
	
	public virtual void  Update ()
	{
		Debug.Log("x = " + Input.acceleration.x + ", y = " + Input.acceleration.y + ", z = " + Input.acceleration.z);
		
		// Adding 0f makes the division floating point. Visible width is then always 2 * 9.6 = 19.2
		// units; 1080 by 1920 gives a size of about 17.07.
		Camera.main.orthographicSize = (0f + Screen.height) / (0f + Screen.width) * 9.6f;
		
		Vector3 position = Camera.main.transform.position;
		position.x = 0;
		Camera.main.transform.position = position;
		
		position = Camera.main.transform.position;
		position.y = -8;
		Camera.main.transform.position = position;
		
		Globals.stillCamera = true;
	}
	public virtual void  Main ()
	{
	}
}
