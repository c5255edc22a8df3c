/*
 * Resets shared game state and loads user levels on start. After wait frames, if vstart is set, it
 * activates the loader and loads completion records. With no levels completed, it sends the loader
 * to the first-level scene and queues the tutorial.
 */
using UnityEngine;
using System;
[System.Serializable]
public class StartCode : MonoBehaviour
{
	public int wait;
	public GameObject loader;
	public bool vstart;

	public StartCode()
	{
		wait = 180;
	}

	public virtual void Start()
	{
		Application.targetFrameRate = 60;
		Globals.playing = false;
		Globals.testing = false;
		Globals.reset = false;
		Globals.pp = false;
		Globals.LoadUserLevels();
		float w = Screen.width;
		float h = Screen.height;
		// Counts as 4:3 when height/width rounds to 0.75; for example, 768 / 1024 gives 75.
		Globals.is43 = (Mathf.Round((h / w) * 100) == 75);
		Globals.touchscreen = true;
		Globals.gravity = 3;
		Globals.frommenu = true;
	}

	public virtual void Update()
	{
		wait--;
		// wait keeps falling below zero, so this runs only when it first reaches 0, on frame 180
		// by default.
		if (wait == 0 && vstart) {
			loader.SetActive(true);
			Globals.LoadLevelsComplete ();

			Globals.LoadPPLevelsComplete ();
			Globals.LoadXLLevelsComplete ();
			Globals.LoadPlayerLevelsComplete ();

			//tracking
			Debug.Log ("You have beaten: " + Globals.levelscomplete.Length + "levels");
			foreach (string s in Globals.levelscomplete) {
				Debug.Log(s);
			}
			if (Globals.levelscomplete.Length == 0) {
				((TransitionToScene)loader.GetComponent(typeof(TransitionToScene))).levelToLoad = "LoadFirstLevel";
				Globals.leveltoload = "tutoriallevel";
				Globals.firstroom = true;
			}
		}
	}
}
