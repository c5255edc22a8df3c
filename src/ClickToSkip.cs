/*
 * Runs a "skip" control that fetches the next player-made level from the server and loads it.
 * Update fades the button by the player's distance and counts down a frame timer. A click starts
 * Skip, which shows the loading indicator and posts the current browse filters with the current
 * level's values for the chosen sort key. Skip then splits the reply into level fields, stores
 * them in Globals and starts the level loader. A reply of "failure" or one with fewer than seven
 * fields shows the transition object instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToSkip : MonoBehaviour
{

	public GuyCode guy;
	SpriteRenderer sr;
	public LoadPlayerLevel loader;
	public PlayerLevelNameIntro nameintro;
	DynamicText text;
	public GameObject transition;
	/// <summary>
	/// Frame countdown: Skip sets it to 2, and Update clears Globals.delete when it reaches 0, so
	/// the flag stays set for two Update calls.
	/// </summary>
	public int j = -1;
	public GameObject loading;

	void Start ()
	{
		sr = GetComponent (typeof(SpriteRenderer)) as SpriteRenderer;
		text = transform.GetChild (0).GetComponent (typeof(DynamicText)) as DynamicText;
	}

	void Update ()
	{
		j--;
		if (j == 0)
			Globals.delete = false;

		// h is half the player's distance, capped at 2. Example: a distance of 2 gives h = 1, so
		// the sprite alpha is 1/6 and the text alpha is 1.
		float h = Mathf.Min (Vector2.Distance (transform.position, guy.transform.position) / 2, 2);
		float a = h / 6;

		Color c = sr.color;

		c.a = a;

		sr.color = c;
		text.color.a = h;	

	}

	void OnMouseDown ()
	{
		StartCoroutine (Skip ());
	}

	public IEnumerator Skip ()
	{
		loading.SetActive (true);
		Globals.delete = true;
		j = 2;
		WWWForm form = new WWWForm ();
		form.AddField ("order", Globals.plsort);
		form.AddField ("difficulty", Globals.pldifficulty);
		form.AddField ("minrating", Globals.plminrating);
		if (Globals.plsort == "username") {
			form.AddField ("Username", Globals.plusername);
			form.AddField ("oldplays", Globals.plplays);
		}

		if (Globals.plsort == "recent") {
			form.AddField ("oldlevelid", Globals.plid);
		}

		if (Globals.plsort == "rating") {
			form.AddField ("oldrating", Globals.plrating);
		}

		if (Globals.plsort == "plays") {
			form.AddField ("oldplays", Globals.plplays);
		}

		if (Globals.plsort == "search") {
			form.AddField ("q", Globals.plsearch);
			form.AddField ("oldplays", Globals.plplays);
		}

		string url = "http://www.levelhub.example/jrnextlevel.asp";
		WWW www = new WWW (url, form);
		yield return www;
		StartCoroutine (HideLoader ());
		print (www.text);
		// The reply is split on '≤' and needs at least seven fields, because indexes 0 to 6 are
		// read below.
		if (www.text == "failure" || www.text.Split ("≤" [0]).Length < 7)
			transition.SetActive (true);
		else {
			// Field layout used here: 0 is the username, 1 is the world code split on '|', 2 is
			// the rating, 5 is the level id (it must parse as an int), and 6 is the play count.
			string[] a = www.text.Split ("≤" [0]);
			Globals.plid = a [5];
			Globals.plrating = a [2];
			Globals.plplays = a [6];
			Globals.plusername = a [0];
			Globals.worldcode = a [1].Split ("|" [0]);		
			Globals.firstroom = true;
			Globals.playerlevelid = int.Parse (Globals.plid);
			StartCoroutine (loader.LoadLevel ());
			nameintro.i = 200;
		}

	}

	public IEnumerator HideLoader ()
	{
		yield return new WaitForSeconds (0.1f);
		loading.SetActive (false);
	}

}
