/*
 * Shows a tick when Globals.showad is false and blank text when it is true; clicking toggles the
 * flag.
 */
using System;    
using UnityEngine;

[Serializable]
public class TickIfAd : MonoBehaviour
{	
	public virtual void  Start ()
	{
	}
	
	public virtual void  Update ()
	{
		DynamicText dt = ((DynamicText)(GetComponent(typeof(DynamicText))));
		
		if (Globals.showad) dt.SetText("");
		else dt.SetText("✓");
	}
	
	public virtual void OnMouseDown()
	{
		Globals.showad = !Globals.showad;
	}
	public void Main ()
    {
	}
}
