using System;    
using UnityEngine;

[Serializable]
public class TransitionToScene : MonoBehaviour
{
	SpriteRenderer sr;
    DynamicText text;
	float i;
	bool changed;
	public string levelToLoad;
	public bool playermade;
	
	public virtual void  Start ()
	{
		if (playermade) DontDestroyOnLoad(transform.parent.gameObject); else DontDestroyOnLoad(gameObject);
		
		if (Globals.pp && levelToLoad == "LevelSelect") levelToLoad = "PlayerPackLevelSelect";
		if (Globals.currentlyPlayingXL && levelToLoad == "LevelSelect") {
			levelToLoad = "XLLevelSelect";
			Globals.currentlyPlayingXL = false;
		}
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
				
				if (Globals.leveltoload == "expert" && Globals.levelscomplete.Length > 20) {
					Globals.leveltoload = "";
					Application.LoadLevel("Congratulations");
				} else if (Globals.free) if (Application.loadedLevelName == "Game") Application.LoadLevel("FullVersionAdvert"); else Application.LoadLevel(levelToLoad); else Application.LoadLevel(levelToLoad);
			}
		} else {
			i -= 0.05f;
			
			if (i < 0) {
				if (playermade) Destroy(transform.parent.gameObject); else Destroy(gameObject);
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
	
	public virtual void  LateUpdate ()
	{
		if (playermade) {
			float tempRefparam13 = Camera.main.transform.position.x;
			Vector3 tempRefparam14 = transform.parent.position;
			tempRefparam14.x = tempRefparam13;
			Vector3 tempRefparam15 = tempRefparam14;
			transform.parent.position = tempRefparam15;
			print("TRYING");
		} else {
			float tempRefparam16 = Camera.main.transform.position.x;
			Vector3 tempRefparam17 = transform.position;
			tempRefparam17.x = tempRefparam16;
			Vector3 tempRefparam18 = tempRefparam17;
			transform.position = tempRefparam18;
		}
	}
	public void  Main ()
	{
	}
}
