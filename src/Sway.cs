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
		
		float tempRefparam = varience * Mathf.Sin(i);
		Vector3 tempRefparam2 = transform.localEulerAngles;
		tempRefparam2.z = tempRefparam;
		Vector3 tempRefparam3 = tempRefparam2;
		transform.localEulerAngles = tempRefparam3;
	}
	public void Main ()
    {
	}
}
