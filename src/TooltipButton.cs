/*
 * Label on the first child reports Globals.tooltip as on or off each frame, and clicking the
 * object toggles that flag.
 */
using System;    
using UnityEngine;

[Serializable]
public class TooltipButton : MonoBehaviour
{
	DynamicText dt;
	
	public virtual void  Start ()
	{
		dt = ((DynamicText)(transform.GetChild(0).gameObject.GetComponent(typeof(DynamicText))));
	}
	
	public virtual void  Update ()
	{
		if (Globals.tooltip) dt.SetText("Editor tooltip: on");
		else dt.SetText("Editor tooltip: off");
	}
	
	public virtual void OnMouseDown()
	{
		Globals.tooltip = !Globals.tooltip;
	}
	public void Main ()
    {
	}
	
}
