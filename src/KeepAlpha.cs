/*
 * Sets sprite colour. Non-sign sprites take the BG sprite's colour, darkened by 0.1 per channel,
 * once at start. Sign sprites have their alpha forced to the alpha field after every frame's
 * updates.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepAlpha : MonoBehaviour {
	public float alpha;
	SpriteRenderer sr;
	SpriteRenderer bg;
	public bool sign;
	
	public virtual void Start () {
		this.sr = ((SpriteRenderer)(this.GetComponent(typeof(SpriteRenderer))));
		if (!sign) {
			Color fade = ((SpriteRenderer)(GameObject.Find("BG").GetComponent(typeof(SpriteRenderer)))).color;
			fade.r -= 0.1f;
			fade.g -= 0.1f;
			fade.b -= 0.1f;
			this.sr.color = fade;
		}
	}
	
	public virtual void LateUpdate () {
		if (sign) {
			Color kga = this.sr.color;
			kga.a = alpha;
			this.sr.color = kga;
		}
	}
}
