/*
 * Each frame shows a submission prompt naming the level held in the first entry of
 * Globals.worldcode.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepReadyToSubmit : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
		((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText((("congratulations! your level\n" + Globals.worldcode[0]) + " is ready to submit.\nsubmit now?"));
	}
}
