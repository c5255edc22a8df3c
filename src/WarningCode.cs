/*
 * Only the first instance survives; later instances destroy their own GameObject in Start.
 */
using System;    
using UnityEngine;

[Serializable]
public class WarningCode : MonoBehaviour
{
	public virtual void  Start ()
	{
		if (!Globals.warningshown) Globals.warningshown = true; else Destroy(gameObject);
	}
	
	public virtual void  Update ()
	{
		
	}
	public void Main ()
    {
	}
}
