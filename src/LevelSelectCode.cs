/*
 * Prepares a level select screen. It sets gravity to 3 and prints each completed level name. Then
 * it hides all four world objects and shows only the one matching the current world of the set
 * chosen by pp or xl.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelSelectCode : MonoBehaviour {
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public bool pp;
	public bool xl;
	
	public virtual void Start () {
		Globals.gravity = 3;
		if ((LevelsComplete()).Length > 0) {
			foreach (string s in LevelsComplete()) {
				print(s);
			}
		}
		this.level1.SetActive(false);
		this.level2.SetActive(false);
		this.level3.SetActive(false);
		this.level4.SetActive(false);
		// A stored world outside 1–4 leaves every world object hidden.
		if (CurrentWorld() == 1) {
			this.level1.SetActive(true);
		}
		if (CurrentWorld() == 2) {
			this.level2.SetActive(true);
		}
		if (CurrentWorld() == 3) {
			this.level3.SetActive(true);
		}
		if (CurrentWorld() == 4) {
			this.level4.SetActive(true);
		}
	}
	
	/// <summary>
	/// pp takes priority over xl; with neither set, the main set's globals are used.
	/// </summary>
	public virtual int CurrentWorld () {
		return ((pp ? Globals.currentppworld : ((xl ? Globals.currentxlworld : Globals.currentworld))));
	}
	
	public virtual string[] LevelsComplete () {
		return ((pp ? Globals.pplevelscomplete : ((xl ? Globals.xllevelscomplete : Globals.levelscomplete))));
	}
}
