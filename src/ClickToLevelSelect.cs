/*
 * Level pack button. On a tap without a drag it activates the loader, first pointing the loader's
 * TransitionToScene at the player-pack or XL select scene when those flags are set.
 */
using UnityEngine;

[System.Serializable]
public class ClickToLevelSelect : MonoBehaviour
{
	private float starty;

	public GameObject loader;

	public bool playerPack;

	public bool xl;

	public ClickToLevelSelect()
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
		// Globals.playing is set on press, even if the release later turns out to be a scroll.
		Globals.playing = true;
	}

	public virtual void OnMouseUp()
	{
		if (!(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f))
		{
			if (playerPack) ((TransitionToScene)loader.GetComponent(typeof(TransitionToScene))).levelToLoad = "PlayerPackLevelSelect";
			// When both flags are set, xl wins because it is assigned last; when neither is set,
			// the loader keeps its own target.
			if (xl) ((TransitionToScene)loader.GetComponent(typeof(TransitionToScene))).levelToLoad = "XLLevelSelect";
			loader.SetActive(true);
		}
	}

	public virtual void Main()
	{
	}
}
