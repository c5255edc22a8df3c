/*
 * Switches between four world screens as the guy walks off the screen edges. Each crossing wraps
 * him to the opposite edge and calls ChangeLevel, which shows the new world and stores it in the
 * global for the set chosen by pp or xl.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelSelectGuyCode : MonoBehaviour {
	/// <summary>
	/// Start overwrites the default 1 with the stored world.
	/// </summary>
	public int currentlevel = 1;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public bool pp;
	public bool xl;
	
	public virtual void Start () {
		currentlevel = CurrentWorld();
	}
	
	public virtual void Update () {
		// Past x 9.6 he wraps to -9.6; only worlds 1 and 4 change here, to 2 and 3, while others
		// just wrap.
		if (!(this.transform.position.x <= 9.6f)) {
			Vector3 t = this.transform.position;
			t.x = -9.6f;
			this.transform.position = t;
			if (currentlevel == 1) {
				ChangeLevel(2);
			}
			if (currentlevel == 4) {
				ChangeLevel(3);
			}
		}
		// Past x -9.6 he wraps to 9.6; only worlds 2 and 3 change here, to 1 and 4.
		if (!(this.transform.position.x >= -9.6f)) {
			Vector3 t = this.transform.position;
			t.x = 9.6f;
			this.transform.position = t;
			if (currentlevel == 2) {
				ChangeLevel(1);
			}
			if (currentlevel == 3) {
				ChangeLevel(4);
			}
		}
		// Falling below y -5.4 wraps him to the top and always selects world 3, whatever the
		// current world.
		if (!(this.transform.position.y >= -5.4f)) {
			Vector3 t = this.transform.position;
			t.y = 5.4f;
			this.transform.position = t;
			ChangeLevel(3);
		}
		// Rising above y 5.4 wraps him to the bottom and always selects world 2.
		if (!(this.transform.position.y <= 5.4f)) {
			Vector3 t = this.transform.position;
			t.y = -5.4f;
			this.transform.position = t;
			ChangeLevel(2);
		}
	}
	
	/// <summary>
	/// Any value other than 1, 2 or 3 shows level4, yet the raw value is still stored in
	/// currentlevel and the global.
	/// </summary>
	public virtual void ChangeLevel (int level) {
		this.level1.SetActive(false);
		this.level2.SetActive(false);
		this.level3.SetActive(false);
		this.level4.SetActive(false);
		if (level == 1) {
			this.level1.SetActive(true);
		} else if (level == 2) {
			this.level2.SetActive(true);
		} else if (level == 3) {
			this.level3.SetActive(true);
		} else {
			this.level4.SetActive(true);
		}
		this.currentlevel = level;
		SetCurrentWorld(level);
	}
	
	public virtual int CurrentWorld () {
		return ((pp ? Globals.currentppworld : ((xl ? Globals.currentxlworld : Globals.currentworld))));
	}
	
	/// <summary>
	/// Uses the same pp-over-xl priority as CurrentWorld, so a stored world is read back from the
	/// same global.
	/// </summary>
	public virtual void SetCurrentWorld (int input) {
		if (pp) {
			Globals.currentppworld = input;
		} else if (xl) {
			Globals.currentxlworld = input;
		} else {
			Globals.currentworld = input;
		}
	}
}
