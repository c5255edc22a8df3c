/*
 * Describes the current level as a compass location relative to the entrance at (10, 10). Positive
 * x is east and positive y is south; each axis shows its absolute distance and is left out when
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepLocation : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
		string dir = " east";
		float xcoord = Globals.currentlevel.x - 10;
		string x = string.Empty;
		if (xcoord > 0) {
			x += xcoord;
		} else if (xcoord < 0) {
			x += -xcoord;
			dir = " west";
		} else {
			dir = string.Empty;
		}
		string diry = " south";
		float ycoord = Globals.currentlevel.y - 10;
		string y = string.Empty;
		if (ycoord > 0) {
			y += ycoord;
		} else if (ycoord < 0) {
			y += -ycoord;
			diry = " north";
		} else {
			diry = string.Empty;
		}
		// Example: level (12, 7) gives xcoord 2 and ycoord -3, so the text is "3 north, 2 east";
		// level (10, 10) gives "entrance".
		if ((y == string.Empty) && (x == string.Empty)) {
			((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText("entrance");
		} else {
			((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText(((((y + diry) + (((y != string.Empty) && (x != string.Empty)) ? ", " : string.Empty)) + x) + dir));
		}
	}
}
