/*
 * Level button. On a tap without a vertical drag, it stores levelName for loading, activates the
 * loader object and marks the next room as the first.
 */
using UnityEngine;

[System.Serializable]
public class ClickToLevel : MonoBehaviour
{
	public string levelName;

	private float starty;

	public GameObject loader;

	public ClickToLevel()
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
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}

	public virtual void OnMouseUp()
	{
		// A move of 0.2 world units or more is treated as scrolling and does nothing.
		if (!(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f))
		{
			Globals.leveltoload = levelName;
			loader.SetActive(true);
			Globals.firstroom = true;
		}
	}

	public virtual void Main()
	{
	}
}
