/*
 * Shows the PNG saved in the persistent data folder for the current user level as this object's
 * sprite, scaled by screen width. It reloads the image whenever Globals.currentuserlevel changes,
 * and once more when the frame countdown set by ReloadImage reaches zero.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class LoadLevelImage : MonoBehaviour {

	public int oldlevel;
	public int reload;

	public LoadLevelImage () {
		oldlevel = -1;
		reload = -1;
	}

	public virtual void OnEnable () {
		oldlevel = Globals.currentuserlevel;
		LoadImage ( oldlevel );
	}

	public virtual void Update () {
		if ( oldlevel != Globals.currentuserlevel || reload == 0 ) { // Loading level changed
			oldlevel = Globals.currentuserlevel;
			LoadImage ( oldlevel );
		}
		// The check runs before the decrement, so after ReloadImage sets 5 the image reloads on
		// the sixth Update. From then on the counter stays negative.
		reload--;
	}

	public virtual void ReloadImage () {
		reload = 5;
	}

	public virtual void LoadImage ( int id ) {
		string path = Application.persistentDataPath + "/" + id + ".png";
		byte[] bytes = File.ReadAllBytes ( path );
		Texture2D texture = new Texture2D ( 100, 100 );
		texture.LoadImage ( bytes );
		texture.Apply ();
		((SpriteRenderer) GetComponent ( typeof ( SpriteRenderer ) )).sprite = Sprite.Create ( texture, new Rect ( 0, 0, texture.width, texture.height ), new Vector2 ( 0.5f, 0.5f ) );

		float reswidth = Screen.width;
		// The scale is inversely proportional to screen width: a screen 1920 px wide gives 0.59,
		// and one 960 px wide gives 1.18.
		float scale = 1920 / reswidth * 0.59f;
		Vector3 localscale = transform.localScale;
		localscale.x = localscale.y = scale;
		transform.localScale = localscale;
	}
}
