/*
 * Rocks the object about local z; the angle is varience times the sine of a phase advanced by
 * speed each frame.
 */
using System;    
using UnityEngine;

[Serializable]
public class Sway : MonoBehaviour
{
    public float speed;
	public float varience;
	float i;
	
	public virtual void  Start ()
	{
	}
	
	public virtual void  Update ()
	{
		i += speed;
		
		Vector3 angles = transform.localEulerAngles;
		angles.z = varience * Mathf.Sin(i);
		transform.localEulerAngles = angles;
	}
	public void Main ()
    {
	}
}
