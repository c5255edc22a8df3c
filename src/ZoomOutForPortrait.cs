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
		
		Camera.main.orthographicSize = (0f + Screen.height) / (0f + Screen.width) * 9.6f;
		
		int tempRefparam = 0;
		Vector3 tempRefparam2 = Camera.main.transform.position;
		tempRefparam2.x = tempRefparam;
		Vector3 tempRefparam3 = tempRefparam2;
		Camera.main.transform.position = tempRefparam3;
		
		int tempRefparam4 = (-8);
		Vector3 tempRefparam5 = Camera.main.transform.position;
		tempRefparam5.y = tempRefparam4;
		Vector3 tempRefparam6 = tempRefparam5;
		Camera.main.transform.position = tempRefparam6;
		
		Globals.stillCamera = true;
	}
	public virtual void  Main ()
	{
	}
}
