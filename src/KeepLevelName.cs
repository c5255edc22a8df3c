/*
 * Shows the selected user level's name, the text before the first '|' in its stored string, only
 * while the index is inside the array.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepLevelName : MonoBehaviour {
	DynamicText dt;
	
	public virtual void Start () {
		this.dt = ((DynamicText)(this.GetComponent(typeof(DynamicText))));
	}
	
	public virtual void Update () {
		if ((Globals.userlevels).Length > Globals.currentuserlevel) {
			this.dt.SetText((Globals.userlevels[Globals.currentuserlevel].Split(("|").ToCharArray())[0]));
		}
	}
}
