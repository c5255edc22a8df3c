/*
 * Clicking this object switches the application to full-screen mode.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ClickToFullscreen : MonoBehaviour
{
	public ClickToFullscreen()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		Screen.fullScreen = true;
	}

	public virtual void Main()
	{
	}
}
