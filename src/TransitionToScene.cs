/*
 * Fades a sprite and its child's DynamicText in, loads the next scene, then fades out and destroys
 * the object. The object is kept across the load, or its parent when playermade, and LateUpdate
 * keeps it horizontally on the main camera. Globals can redirect the destination.
 */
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
		// Persisting the parent carries this object with it, since it is a child.
		if (playermade) DontDestroyOnLoad(transform.parent.gameObject); else DontDestroyOnLoad(gameObject);
		
		// A LevelSelect target is redirected to the player pack or XL select; the XL flag is
		// cleared once used, so it applies to one transition.
		if (Globals.pp && levelToLoad == "LevelSelect") levelToLoad = "PlayerPackLevelSelect";
		if (Globals.currentlyPlayingXL && levelToLoad == "LevelSelect") {
			levelToLoad = "XLLevelSelect";
			Globals.currentlyPlayingXL = false;
		}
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
				i = 1.2f;
				changed = true;
				
				// Expert with levelscomplete Length above 20 goes to Congratulations; in free mode
				// leaving Game goes to FullVersionAdvert; otherwise levelToLoad.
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
				Color tempColor = sr.color;
				tempColor.a = i;
				sr.color = tempColor;
				text.color.a = i;
			}
		}
	}
	
	/// <summary>
	/// Runs after camera movement in Update, so x matches the camera's final position that frame.
	/// </summary>
	public virtual void  LateUpdate ()
	{
		if (playermade) {
			Vector3 position = transform.parent.position;
			position.x = Camera.main.transform.position.x;
			transform.parent.position = position;
			print("TRYING");
		} else {
			Vector3 position = transform.position;
			position.x = Camera.main.transform.position.x;
			transform.position = position;
		}
	}
	public void  Main ()
	{
	}
}
