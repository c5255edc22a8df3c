/*
 * Leaves the level editor. The first click enables the screenshot collider, starts a screenshot,
 * raises the screenshot object and moves back to the entrance room. Update then loads the editor
 * menu scene when the countdown reaches -1.
 */
using UnityEngine;

[System.Serializable]
public class ClickToEditorMenu : MonoBehaviour
{
	/// <summary>
	/// A value of -2 or below means idle. A click sets it to 8, so the scene loads 9 frames later,
	/// and clicks are ignored during the countdown.
	/// </summary>
	private int changing = -2;

	public EditorCam cam;

	public LoadLevelImage levelimage;

	public Screenshot screenshot;

	public GameObject helpblock;

	public BoxCollider2D sscollider;

	public ClickToEditorMenu()
	{
	}

	public virtual void Start()
	{
		sscollider = (BoxCollider2D)screenshot.gameObject.GetComponent(typeof(Collider2D));
		sscollider.enabled = false;
	}

	public virtual void Update()
	{
		changing--;
		if (changing == (-1)) Application.LoadLevel("LevelEditorMenu");
	}

	public virtual void OnMouseDown()
	{
		if (changing < -1)
		{
			changing = 8;
			sscollider.enabled = true;
			StartCoroutine(screenshot.ScreenShot(Vector2.zero));
			Vector3 pos = screenshot.transform.position;
			pos.y = screenshot.transform.position.y + 20;
			screenshot.transform.position = pos;
			// The offset 10 minus the current position leads to room (10,10); from (12,9) the
			// offset is (-2,1).
			StartCoroutine(((ClickToChangeLevel)GameObject.Find("rightbutton").GetComponent(typeof(ClickToChangeLevel))).ChangeLevel(new Vector2(10 - Globals.currentlevel.x, 10 - Globals.currentlevel.y)));
		}
	}

	public virtual void Main()
	{
	}
}
