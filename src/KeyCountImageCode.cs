using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyCountImageCode : MonoBehaviour {
	public bool show;
	public SpriteRenderer sr;
	public int i;
	
	public virtual void Start () {
		this.sr = ((SpriteRenderer)(((UnityEngine.Component)(this)).GetComponent(typeof(SpriteRenderer))));
		float a;
		Color kca = this.sr.color;
		a = 0;
		kca.a = a;
		this.sr.color = kca;
	}
	
	public virtual void Update () {
		if (!show) {
			if (this.sr.color.a > 0) {
				float a;
				Color kca = this.sr.color;
				a = this.sr.color.a - 0.1f;
				kca.a = a;
				this.sr.color = kca;
			}
			if (Globals.keys > 0) {
				this.i++;
			}
			if (this.i > 17) {
				this.i = 0;
				this.show = true;
			}
		} else {
			float a;
			Color kca = this.sr.color;
			a = 1;
			kca.a = a;
			this.sr.color = kca;
			if (Globals.keys < 1) {
				this.show = false;
			}
		}
	}
}
