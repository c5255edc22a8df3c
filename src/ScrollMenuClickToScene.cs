/*
 * Loads sceneName only if the pointer's world y moved less than 0.2 units between press and
 * release.
 */
using UnityEngine;

public class ScrollMenuClickToScene : MonoBehaviour {
	
	public string sceneName;

	private float starty = 0;

	public void OnMouseDown () {
		// Press position is kept so that a drag can be told apart from a click on release.
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}

	public void OnMouseUp () {
		if (Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) < 0.2f)
			Application.LoadLevel(sceneName);
	}
}
