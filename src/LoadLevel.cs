/*
 * Reads the level resource named by Globals.leveltoload and splits its text on '|' into
 * Globals.worldcode. It then starts the room change to (0, 0) and marks play as started.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadLevel : MonoBehaviour {

	public string level;
	public ClickToChangeLevel loader;

	public virtual void Start () {
		var thelevel = Resources.Load ( "Levels/" + Globals.leveltoload ) as TextAsset;
		level = thelevel.text;
		print ( level );
		Globals.worldcode = level.Split ( "|" [0] );
		Globals.currentlevel = new Vector2 ( 10, 10 );
		StartCoroutine ( loader.ChangeLevel ( new Vector2 ( 0, 0 ) ) );
		Globals.playing = true;
	}
	
	public virtual void Update () {
		
	}
}
