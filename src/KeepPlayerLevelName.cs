/*
 * Each frame shows a prompt asking the player to rate the level named by the first entry of
 * Globals.worldcode.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepPlayerLevelName : MonoBehaviour {
	public virtual void OnEnable () {
	}
	
	public virtual void Update () {
		((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText(("Give '" + Globals.worldcode[0] + "' a rating!"));
	}
}
