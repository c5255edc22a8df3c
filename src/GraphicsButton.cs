/*
 * Shows the graphics setting on the child text every frame and flips Globals.highgraphics when
 * clicked, so the label follows the toggle.
 */
using UnityEngine;
using System;

[Serializable]
public class GraphicsButton : MonoBehaviour
{
	DynamicText dt;

	public void Start ()
	{
		dt = (DynamicText)transform.GetChild(0).gameObject.GetComponent(typeof(DynamicText));
	}

	public void Update ()
	{
		if (Globals.highgraphics) dt.SetText("Graphics: high");
		else dt.SetText("Graphics: low");
	}

	public void OnMouseDown ()
	{
		Globals.highgraphics = !Globals.highgraphics;
	}
}
