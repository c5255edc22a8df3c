/*
 * Fades in a sprite and the DynamicText on its first child, loads levelToLoad, then fades both out
 * and destroys itself. The object survives the load, and alpha moves by 0.05 per frame, so the
 * fade in takes about 20 frames.
 */
using System;    
using UnityEngine;

[Serializable]
public class StartLevel : MonoBehaviour
{
	SpriteRenderer sr;
	DynamicText text;
	float i;
	bool changed;
	public string levelToLoad;
	
	public virtual void  Start ()
	{
		DontDestroyOnLoad(gameObject);
		sr = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer))));
		text = ((DynamicText)(transform.GetChild(0).GetComponent(typeof(DynamicText))));
		
		Color tempColor = sr.color;
		tempColor.a = 0;
		sr.color = tempColor;
		text.color.a = 0;
	}
	
	public virtual void  Update ()
	{
		if (!changed) {
			i += 0.05f;
			
			if (i < 1) {
				Color tempColor = sr.color;
				tempColor.a = i;
				sr.color = tempColor;
				text.color.a = i;
			} else {
				Color tempColor = sr.color;
				tempColor.a = 1;
				sr.color = tempColor;
				text.color.a = 1;
				// Restarting at 1.2 keeps full opacity for about four frames after the load (1.15,
				// 1.1, 1.05, ~1.0) before the fade out begins.
				i = 1.2f;
				changed = true;
				Application.LoadLevel(levelToLoad);
			}
		} else {
			i -= 0.05f;
			
			if (i < 0) {
				Destroy(gameObject);
			}
			
			if (i < 1) {
				Color tempColor = sr.color;
				tempColor.a = i;
				sr.color = tempColor;
				text.color.a = i;
			}
		}
	}
	public void  Main ()
	{
	}
}
