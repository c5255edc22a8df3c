/*
 * Runs a locked door that spends a key when the player touches it. Opened doors are tracked by ID
 * in three stacks: unconfirmed (this attempt), room-confirmed and level-confirmed. saveblocks
 * promotes unconfirmed IDs to the room stack. A level change promotes everything to the level
 * stack. Resets refund keys for the doors they discard. A door whose ID is in any stack is moved
 * 500 units up, out of play.
 */
using UnityEngine;

[System.Serializable]
public class DoorCode : MonoBehaviour
{

	public GuyCode guy;
	/// <summary>
	/// This sentinel differs from any real level, so LevelConfirmDoors and the position reset run
	/// on the first Update.
	/// </summary>
	Vector2 currentlevel = new Vector2 (100, 100);

	void Start ()
	{
		guy = ((GameObject.Find ("Guy")).GetComponent (typeof(GuyCode))) as GuyCode;


	}

	void Update ()
	{
		if (currentlevel != Globals.currentlevel) {
			LevelConfirmDoors ();
			transform.localPosition = Vector2.zero;
			currentlevel = Globals.currentlevel;
		}
		// a means the player is back at the room entrance, and it undoes this room's doors. b
		// means no test or play is running, and it also clears the level's doors. Both branches
		// only run while Globals.reset is set.
		bool a = Vector2.Distance (guy.transform.position, guy.roomentrance) < 0.1f;
		bool b = !Globals.testing && !Globals.playing;
		if (Globals.reset)
			if (a || b) {
				if (a)
					this.RemoveUnconfirmedDoors (true, false);
				if (b)
					this.RemoveUnconfirmedDoors (true, true);
			}

		if (Globals.saveblocks)
			RoomConfirmDoors ();

		if (Globals.reset) {
			transform.localPosition = Vector2.zero;
			RemoveUnconfirmedDoors (false, false);
		}

		if (IsThisDoorCollected ()) {
			transform.localPosition = new Vector3 (transform.localPosition.x, 500, transform.localPosition.z);
		}
	}

	void OnCollisionStay2D (Collision2D col)
	{
		// Only the "guy" tag with at least one key opens the door. Any other collision, including
		// one with a keyless player, only prints a message.
		if (col.gameObject.tag == "guy" && Globals.keys > 0) {
			this.OpenDoor ();
			transform.localPosition = new Vector3 (transform.localPosition.x, 500, transform.localPosition.z);
		} else {
			print ("not enough keys! you have " + Globals.keys);
		}
	}

	public void OpenDoor ()
	{
		Globals.keys--;
		Globals.unconfirmeddoors.Push (DoorID ());

		((AudioSource)GetComponent (typeof(AudioSource))).Play ();
	}

	public void RoomConfirmDoors ()
	{
		foreach (var a in Globals.unconfirmeddoors) {
			Globals.roomconfirmeddoors.Push (a);
		}
		Globals.unconfirmeddoors.Clear ();
	}

	public void LevelConfirmDoors ()
	{
		RoomConfirmDoors ();
		foreach (var a in Globals.roomconfirmeddoors) {
			Globals.levelconfirmeddoors.Push (a);
		}
		Globals.roomconfirmeddoors.Clear ();
	}

	public void RemoveUnconfirmedDoors (bool room, bool level)
	{
		// Each discarded door ID returns one key, since each one cost a key in OpenDoor.
		Globals.keys += Globals.unconfirmeddoors.length;
		Globals.unconfirmeddoors.Clear ();
		if (room) {
			Globals.keys += Globals.roomconfirmeddoors.length;
			Globals.roomconfirmeddoors.Clear ();
		}
		if (level) {
			Globals.keys = 0;
			Globals.levelconfirmeddoors.Clear ();
		}
	}

	public string DoorID ()
	{
		// Builds the ID from the level coordinates and the parent position in 0.32 units. Example:
		// level (2,3) and parent at (0.32, 0.64) give "l2|3p1|2".
		return "l" + Globals.currentlevel.x + "|" + Globals.currentlevel.y + "p" + ((transform.parent.transform.position.x) / 0.32f) + "|" + ((transform.parent.transform.position.y) / 0.32f);
	}

	public bool IsThisDoorCollected ()
	{
		// The three stacks are searched in order, and a match in any of them counts as collected.
		for (int i = 0; i < Globals.unconfirmeddoors.length; i++) {
			if (object.Equals (Globals.unconfirmeddoors [i], DoorID ())) {
				return true;
			}
		}
		for (int i = 0; i < Globals.roomconfirmeddoors.length; i++) {
			if (object.Equals (Globals.roomconfirmeddoors [i], DoorID ())) {
				return true;
			}
		}
		for (int i = 0; i < Globals.levelconfirmeddoors.length; i++) {
			if (object.Equals (Globals.levelconfirmeddoors [i], DoorID ())) {
				return true;
			}
		}
		return false;


	}
}
