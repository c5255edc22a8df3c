/*
 * List entry for one user level. After a short delay it fills its label with the level's name, and
 * a tap without a drag toggles the right-side selection panel for this level.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class ClickToEditLevel : MonoBehaviour
{
	public int levelid;

	public DynamicText dt;

	public bool nameset;

	/// <summary>
	/// Number of frames to wait before reading the name; after that the read is retried each frame
	/// until the text is non-empty.
	/// </summary>
	public int startwaiter = 10;

	private float starty;

	public ClickToEditLevel()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		startwaiter--;
		if (!nameset && startwaiter < 0)
		{
			// The name is the text before the first '|' in the stored level string.
			dt.SetText(Globals.userlevels[levelid].Split('|')[0]);
			if (dt.GetText().Length > 0) nameset = true;
		}
	}

	public virtual void MouseDown()
	{
		RightSideSwitcher rss = (RightSideSwitcher)GameObject.Find("RightSide").GetComponent(typeof(RightSideSwitcher));
		// Tapping a different level, or any level while the panel is off, opens the panel; tapping
		// the selected level again closes it.
		if (Globals.currentuserlevel != levelid || !rss.on) rss.SelectionOn(); else rss.SelectionOff();
		Globals.currentuserlevel = levelid;
	}

	public virtual void OnMouseDown()
	{
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}

	public virtual void OnMouseUp()
	{
		// A vertical move of 0.2 world units or more counts as a scroll and is ignored.
		if (!(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f)) MouseDown();
	}

	public virtual void Main()
	{
	}
}
