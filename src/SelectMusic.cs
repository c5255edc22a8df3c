/*
 * Steps the Music object's musictype by change on each click until it reaches limit. At the limit
 * it dims itself to alpha 0.25.
 */
using UnityEngine;

public class SelectMusic : MonoBehaviour {
	
	public int change;

	public int limit;

	private MusicCode m;

	public void Start () {
		m = GameObject.Find("Music").GetComponent<MusicCode>();
	}

	public void Update () {
		if (m.musictype == limit) {
			var tempColor = GetComponent<SpriteRenderer>().color;
			tempColor.a = 0.25f;
			GetComponent<SpriteRenderer>().color = tempColor;
		}
		else {
			var tempColor = GetComponent<SpriteRenderer>().color;
			tempColor.a = 1;
			GetComponent<SpriteRenderer>().color = tempColor;
		}
	}

	public void OnMouseDown () {
		if (m.musictype != limit) m.musictype += change;
		// Stored as text even when limit blocked the step; with change 1 and limit 3, clicks from
		// 1 give 2, 3, then 3.
		Globals.worldcode[1] = string.Empty + m.musictype;
	}
}
