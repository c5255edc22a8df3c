/*
 * On a menu, watches Globals.currentuserlevel. When it changes, the code loads that user level's
 * '|'-separated data into Globals.worldcode, resets currentlevel to (10, 10) and redraws every
 * minimap in maps. Because oldulevel starts at -1, this also happens on the first frame.
 */
using UnityEngine;
using System;

[Serializable]
public class MapCode : MonoBehaviour {

	public MiniMapCode[] maps;

	public bool menu;

	int oldulevel;

	public MapCode () {
		oldulevel = -1;
	}

	public virtual void Start () {
		
	}

	public virtual void UpdateMaps () {
		foreach ( MiniMapCode map in maps ) {
			map.UpdateMap ();
		}
	}
	
	public virtual void Update () {
		if ( menu ) {
			if ( oldulevel != Globals.currentuserlevel ) {
				oldulevel = Globals.currentuserlevel;
				Globals.worldcode = Globals.userlevels[Globals.currentuserlevel].Split ( "|" [0] );
				Globals.currentlevel = new Vector2 ( 10, 10 );
				UpdateMaps ();
			}
		}
	}
}
