/*
 * Deletes the current room over a short frame countdown. Clear sets the delete flag, tints the
 * background and arms turnback. Update then steps back out of the room, and a few frames later
 * blanks the room's entry in Globals.worldcode.
 */
using UnityEngine;

[System.Serializable]
public class ClickToClear : MonoBehaviour
{
	/// <summary>
	/// Frame counter that is -1 when idle and drops every frame, so the steps at 4 and 2 each fire
	/// once after Clear sets it to 5.
	/// </summary>
	private int turnback = -1;

	public GameObject messagedialog;

	public DynamicText message;

	public MapCode maps;

	private Vector2 prevlevel;

	public bool unclickable;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// One frame after Clear, this clears the delete flag and moves by the opposite of the last
		// level change.
		if (turnback == 4)
		{
			Globals.delete = false;
			StartCoroutine(((ClickToChangeLevel)GetComponent(typeof(ClickToChangeLevel))).ChangeLevel((-Globals.lastchange)));
		}
		if (turnback == 2)
		{
			// Rooms sit in a 10-wide grid, so room (3,2) maps to index 3 + 2*10 = 23.
			Globals.worldcode[(int)(prevlevel.x + prevlevel.y * 10)] = string.Empty;
			maps.UpdateMaps();
			transform.parent.gameObject.SetActive(false);
			Globals.lastchange = Globals.currentlevel - new Vector2(10, 10);
		}
		turnback--;
	}

	public virtual void OnMouseDown()
	{
		if (!unclickable) Clear();
	}

	public virtual void Clear()
	{
		// Room (10,10) is the entrance, so deleting it is refused with a message.
		if (Globals.currentlevel == new Vector2(10, 10))
		{
			messagedialog.SetActive(true);
			message.SetText("You cannot delete\nthe entrance room");
			transform.parent.gameObject.SetActive(false);
		}
		else
		{
			// The room is saved here because the current level changes before Update blanks its
			// entry.
			prevlevel = Globals.currentlevel;
			Globals.delete = true;
			turnback = 5;
			((SpriteRenderer)GameObject.Find("BG").GetComponent(typeof(SpriteRenderer))).color = new Color32(162, 168, 148, 255);
		}
	}

	public virtual void Main()
	{
	}
}
