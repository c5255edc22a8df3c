/*
 * Starts a downloaded player level. It puts the guy object back at the origin at unit scale,
 * begins the room change to (0, 0) and sets the first-room and playing flags. It then posts the
 * level id to the level server and prints the reply.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LoadPlayerLevel : MonoBehaviour {

	public ClickToChangeLevel loader;
	public GameObject guy;

	public virtual void Start () {
		StartCoroutine ( LoadLevel () );
	}

	public virtual void Update () {
		
	}

	public virtual IEnumerator LoadLevel () {
		guy.transform.position = Vector2.zero;
		guy.transform.localScale = new Vector2 ( 1, 1 );
		guy.SetActive ( true );
		Globals.currentlevel = new Vector2 ( 10, 10 );
		StartCoroutine ( loader.ChangeLevel ( new Vector2 ( 0, 0 ) ) );
		Globals.firstroom = true;
		Globals.playing = true;

		var form = new WWWForm ();
		form.AddField ( "LevelID", Globals.playerlevelid );

		string url = "http://www.levelserver.example/jrlevelplay.asp";
		var www = new WWW ( url , form );
		// The room change has already started by this point, so play does not wait for the
		// server's reply.
		yield return www;
		print ( www.text );
	}
}
