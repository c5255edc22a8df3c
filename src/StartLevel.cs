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
		text = ((DynamicText)(((Transform)transform.GetChild(0)).GetComponent(typeof(DynamicText))));
		
		int tempRefparam = 0;
		Color tempRefparam2 = sr.color;
		tempRefparam2.a = tempRefparam;
		Color tempRefparam3 = tempRefparam2;
		sr.color = tempRefparam3;
		text.color.a = 0;
	}
	
	public virtual void  Update ()
	{
		if (!changed) {
			i += 0.05f;
			
			if (i < 1) {
				float tempRefparam4 = i;
				Color tempRefparam5 = sr.color;
				tempRefparam5.a = tempRefparam4;
				Color tempRefparam6 = tempRefparam5;
				sr.color = tempRefparam6;
				text.color.a = i;
			} else {
				int tempRefparam7 = 1;
				Color tempRefparam8 = sr.color;
				tempRefparam8.a = tempRefparam7;
				Color tempRefparam9 = tempRefparam8;
				sr.color = tempRefparam9;
				text.color.a = 1;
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
				float tempRefparam10 = i;
				Color tempRefparam11 = sr.color;
				tempRefparam11.a = tempRefparam10;
				Color tempRefparam12 = tempRefparam11;
				sr.color = tempRefparam12;
				text.color.a = i;
			}
		}
	}
	public void  Main ()
	{
	}
}
