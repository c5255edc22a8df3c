/*
 * Shows the global key count each frame while it is positive; at zero the text keeps its last
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepKeys : MonoBehaviour {
	DynamicText dt;
	
	public virtual void Start () {
		this.dt = ((DynamicText)(this.GetComponent(typeof(DynamicText))));
	}
	
	public virtual void Update () {
		if (Globals.keys > 0) {
			this.dt.SetText((string.Empty + Globals.keys));
		}
	}
}
