using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepCompletion : MonoBehaviour {
	public bool original;
	public bool pp;
	public bool xl;
	
	public virtual void Start () {
		object complete = null;
		if (original) {
			complete = (Mathf.Round(((float)((float)(Globals.levelscomplete).Length) + (float)(0)) / (((float)21) / 100)));
		}
		if (xl) {
			complete = (Mathf.Round(((float)((float)(Globals.xllevelscomplete).Length) + (float)(0)) / (((float)11) / 100)));
		}
		if (pp) {
			complete = (Mathf.Round(((float)((float)(Globals.pplevelscomplete).Length) + (float)(0)) / (((float)29) / 100)));
		}
		((DynamicText)(((UnityEngine.Component)(this)).GetComponent(typeof(DynamicText)))).SetText((complete + "% complete"));
	}
}
