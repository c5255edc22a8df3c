/*
 * Shows the current level's grid position each frame, offset by 10 so level (10, 10) reads x: 0,
 * y: 0.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepCurrentLevel : MonoBehaviour {
	DynamicText dt;
	
	public virtual void Start () {
		this.dt = ((DynamicText)(this.GetComponent(typeof(DynamicText))));
	}
	
	public virtual void Update () {
		this.dt.SetText((("x: " + (Globals.currentlevel.x - 10)) + "\ny: " + (Globals.currentlevel.y - 10)));
	}
}
