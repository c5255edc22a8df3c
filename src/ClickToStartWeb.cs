/*
 * On click, reloads the completed-level list, then shows the loader if any levels are complete,
 * otherwise the mini menu.
 */
using UnityEngine;

[System.Serializable]
public class ClickToStartWeb : MonoBehaviour
{

	public GameObject loader;
	public GameObject minimenu;


	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		Globals.LoadLevelsComplete ();
		if (Globals.levelscomplete.Length > 0) {
			loader.SetActive (true);
		} else {
			minimenu.SetActive (true);
		}
	}

}
