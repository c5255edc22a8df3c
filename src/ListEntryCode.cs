/*
 * Fills one row of a level list from string fields and turns a short tap on the row into loading
 * that level. Init must run before any click, because it parses the rating, difficulty, votes,
 * plays and id, writes the text fields, hides the checkmark and padlock where they don't apply,
 * and stores the level data, rating, plays and creator for later use. OnMouseDown records the
 * pointer's world y, and OnMouseUp compares the release point against it so that scrolling the
 * list isn't taken as a tap. A tap either shows the list's XL-only notice or copies the stored
 * values into Globals and activates the loader's first child.
 */
using UnityEngine;
using TMPro;
using System;

[Serializable]
public class ListEntryCode : MonoBehaviour {

	public TextMeshPro nametext;
	public TextMeshPro creatortext;
	public TextMeshPro ratingtext;
	public TextMeshPro votestext;
	public TextMeshPro difficultytext;
	public TextMeshPro completiontext;

	public SpriteRenderer star;

	public int id;

	public GameObject checkmark;
	public GameObject padlock;
	public bool xlo;

	float starty;

	string leveldata;
	string lrating;
	string plays;
	string username;

	public virtual void Start () {
		
	}

	/// <summary>
	/// The star tint has three bands: 4 and up, from 3 up to 4, and everything below 3.
	/// </summary>
	public virtual void ColourStar ( float rating ) {
		if ( rating >= 4 )
			star.color = new Color32 ( 168 , 155 , 45 , 255 );
		else if ( rating >= 3 )
			star.color = new Color32 ( 168 , 168 , 168 , 255 );
		else
			star.color = new Color32 ( 135 , 118 , 80 , 255 );
	}
	
	public virtual void Init ( string name , string creator , string rating , string votes , string difficulty , string levelid , string ldata , string lplays , bool xl ) {

		plays = lplays;
		lrating = rating;
		ColourStar ( float.Parse ( rating, System.Globalization.CultureInfo.InvariantCulture ) );
		leveldata = ldata;
		nametext.text = name;
		creatortext.text = creator;
		username = creator;
		// The rating is rounded to two places and then padded to four characters. For example, 4
		// becomes "4." and then "4.00", 3.5 becomes "3.50", and 3.456 rounds to "3.46".
		var trating = float.Parse ( rating, System.Globalization.CultureInfo.InvariantCulture );
		trating = Mathf.Round ( trating * 100 ) / 100;
		string ratest = trating + string.Empty;
		if ( ratest.Length == 1 )
			ratest += ".";
		while ( ratest.Length < 4 )
			ratest += "0";
		ratingtext.text = ratest;
		votestext.text = votes + " votes";
		var diff = float.Parse ( difficulty, System.Globalization.CultureInfo.InvariantCulture );
		// Each band is set by its upper bound: 1 or less is basic, up to 2 is easy, up to 3 is
		// medium, up to 4 is hard, and anything above 4 is expert.
		difficultytext.text = diff <= 4 ? (
				diff <= 3 ? (
					diff <= 2 ? (
						diff <= 1 ? "basic" :
						"easy"
					) :
					"medium"
				):
				"hard"
			):
			"expert";
		id = int.Parse ( levelid );

		// Completion is votes over plays as a whole percent, so 30 votes on 120 plays gives 25.
		// With votes but zero plays the result is infinite and the cap turns it into 100; 0 over 0
		// gives NaN, which becomes 0. A rate of 0 then replaces the difficulty label with "?".
		var completion = Mathf.Round ( ( float.Parse ( votes ) / float.Parse ( lplays ) ) * 100 );
		if ( completion > 100 )
			completion = 100;
		if ( float.IsNaN ( completion ) )
			completion = 0;

		if ( completion == 0 )
			difficultytext.text = "?";

		completiontext.text = completion + "% completion rate";

		if ( !Globals.PlayerLevelIsComplete ( levelid ) )
			checkmark.SetActive ( false );

		if ( !xl || Globals.xl ) // Check for XL pack only
			padlock.SetActive ( false );
		xlo = xl;
	}

	public virtual void Update () {

	}

	public virtual void OnMouseDown () {
		starty = Camera.main.ScreenToWorldPoint ( Input.mousePosition ).y;
	}

	public virtual void OnMouseUp () {

		print ( leveldata );
		// A press and release less than 0.2 world units apart vertically counts as a tap.
		if ( Mathf.Abs ( starty - Camera.main.ScreenToWorldPoint ( Input.mousePosition ).y ) < 0.2f ) { // If I haven't dragged the mouse recently
			if ( xlo && !Globals.xl ) { // If it's xl and we don't have the pack
				((PopulateListCode) Camera.main.GetComponent ( typeof ( PopulateListCode ) )).xlonly.SetActive ( true );
			}
			else { // Load level
				Globals.playerlevelid = id;
				Globals.plid = string.Empty + id;
				Globals.plrating = lrating;
				Globals.plplays = string.Empty + plays;
				Globals.plusername = username;
				Globals.worldcode = leveldata.Split ( "|" [0] );
				GameObject.Find ( "loader" ).transform.GetChild ( 0 ).gameObject.SetActive ( true );
				Globals.firstroom = true;
			}
		}
	}
}
