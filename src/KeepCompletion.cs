/*
 * Shows, once at start, the completion percentage of one level set: completed names counted
 * against a fixed total of 21, 11 or 29.
 */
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
			// Dividing by total/100 yields a percentage; e.g. 7 of 21 gives 7 / 0.21 = 33.3,
			// rounded to 33.
			complete = (Mathf.Round(((float)(Globals.levelscomplete).Length) / (((float)21) / 100)));
		}
		if (xl) {
			complete = (Mathf.Round(((float)(Globals.xllevelscomplete).Length) / (((float)11) / 100)));
		}
		// If several flags are set, pp wins because it runs last; with none set, complete stays
		// null and the text reads "% complete".
		if (pp) {
			complete = (Mathf.Round(((float)(Globals.pplevelscomplete).Length) / (((float)29) / 100)));
		}
		((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText((complete + "% complete"));
	}
}
