/*
 * Fades the key count text: alpha starts at 0, rises 0.1 per frame while keys are positive and
 * falls 0.1 per frame otherwise, with no delay before showing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyCountTextCode : MonoBehaviour {
	public bool show;
	public DynamicText dt;
	public int i;
	
	public virtual void Start () {
		this.dt = ((DynamicText)(this.GetComponent(typeof(DynamicText))));
		this.dt.color.a = 0;
	}
	
	public virtual void Update () {
		if (!show) {
			if (this.dt.color.a > 0) {
				this.dt.color.a = this.dt.color.a - 0.1f;
			}
			if (Globals.keys > 0) {
				this.show = true;
			}
		} else {
			if (this.dt.color.a < 1) {
				this.dt.color.a = this.dt.color.a + 0.1f;
			}
			if (Globals.keys < 1) {
				this.show = false;
			}
		}
	}
}
