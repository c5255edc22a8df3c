/*
 * Shows or hides the key icon. It starts invisible and fades by 0.1 alpha per frame while hidden.
 * It turns fully opaque after 18 hidden frames with keys above zero, and hides again once keys
 * drop below 1.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyCountImageCode : MonoBehaviour {
	public bool show;
	public SpriteRenderer sr;
	public int i;
	
	public virtual void Start () {
		this.sr = ((SpriteRenderer)(this.GetComponent(typeof(SpriteRenderer))));
		Color kca = this.sr.color;
		kca.a = 0;
		this.sr.color = kca;
	}
	
	public virtual void Update () {
		if (!show) {
			if (this.sr.color.a > 0) {
				Color kca = this.sr.color;
				kca.a = this.sr.color.a - 0.1f;
				this.sr.color = kca;
			}
			if (Globals.keys > 0) {
				this.i++;
			}
			// i is not cleared when keys return to zero, so the 18 frames need not be consecutive.
			if (this.i > 17) {
				this.i = 0;
				this.show = true;
			}
		} else {
			Color kca = this.sr.color;
			kca.a = 1;
			this.sr.color = kca;
			if (Globals.keys < 1) {
				this.show = false;
			}
		}
	}
}
