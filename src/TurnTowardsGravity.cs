/*
 * Eases the object's z rotation over `time` frames whenever Globals.gravity changes, ending at 180
 * degrees for gravity of 0 or less and 360 otherwise.
 */
using System;    
using UnityEngine;

[Serializable]
public class TurnTowardsGravity : MonoBehaviour
{	
	public float time;
	int i;
	int oldgrav;
	int addition;
	
	public TurnTowardsGravity()
    {
        time = 50;
    }
	
	public virtual void  Start ()
	{
		i = (int) time;
		// Since oldgrav starts at 3, the first Update counts as a change unless gravity is 3.
		oldgrav = 3;
	}
	
	public virtual void  Update ()
	{
		if (Globals.gravity != oldgrav) {
			i = 0;
			if (Globals.gravity <= 0) addition = 0; else addition = 180;
		}
		
		oldgrav = Globals.gravity;
		
		if (i < time) {
			i++;
			
			Vector3 angles = transform.localEulerAngles;
			angles.z = addition + 180 * realbounceout(i / time);
			transform.localEulerAngles = angles;
		}
	}
	
	/// <summary>
	/// Maps 0 to 0 and 1 to 1 but peaks near 1.105 at about x = 0.58, so the turn overshoots by
	/// roughly 19 degrees before settling.
	/// </summary>
	public virtual float realbounceout(float x)
	{
		float pi2 = 1.5707964f;
		return (Mathf.Pow(pi2 * x - pi2, 3) + Mathf.Pow(pi2 * x - pi2, 2)) / (Mathf.Pow(pi2, 3) - Mathf.Pow(pi2, 2)) + 1;
	}
	public void  Main ()
	{
	}
}
