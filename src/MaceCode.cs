/*
 * A swinging mace on a placed block. While the block isn't planted, the mouse position snapped to
 * a 0.32 grid sets the chain's direction and length, and DrawLineTo rebuilds the chain and records
 * the start angle. Once planted, Update swings the mace as a sine of the phase i around 90
 * degrees, offset by 180 when gravity is zero or below, and it works out the start angle again
 * whenever Globals.gravity changes. Globals.reset restores the angle saved by the last DrawLineTo.
 * Start finds the block component two parents up and finds Guy by name.
 */
using UnityEngine;
using System;

[Serializable]
public class MaceCode : MonoBehaviour {
	
	public Vector2 startpos;
	public Vector2 endpos;
	
	public float speed;
	public bool showline;
	
	public GameObject line;
	BlockCode main;
	bool dontreset;
	GuyCode guy;
	public float startrot;
	float originalstartrot;
	public float addition;
	public GameObject chain;
	public GameObject chainpiece;
	public GameObject mace;
	float i;
	int grav;
	
	public MaceCode () {
		speed = 0.15f;
		showline = true;
	}

	public virtual void Awake () {
		line.transform.localPosition = transform.localPosition;
		line.SetActive ( showline );
	}

	public virtual void Start () {
		grav = Globals.gravity;
		main = (BlockCode) transform.parent.parent.GetComponent ( typeof ( BlockCode ) );
		guy = (GuyCode) GameObject.Find ( "Guy" ).GetComponent ( typeof ( GuyCode ) );
	}

	public virtual void Update () {
		// While the block is being dragged, planted is cleared so that the next frames take the
		// aiming path below.
		if ( main.dragging ) {
			startpos = this.transform.position;
			main.planted = false;
		}
		if ( main.planted ) {
			if ( Globals.gravity != grav ) {
				grav = Globals.gravity;
				startrot = transform.eulerAngles.z - 90;
				i = Mathf.PI / 2;
				if ( ( startrot > 180 ) && ( Globals.gravity > 0 ) ) {
					startrot = 180 - ( startrot - 180 );
					print ( startrot );
					i = -Mathf.PI / 2;
				}
				if ( ( startrot > 180 ) && ( Globals.gravity < 0 ) )
					startrot -= 360;

				if ( ( startrot < 180 ) && ( startrot > 0 ) && ( Globals.gravity < 0 ) ) {
					startrot = -startrot;
					print ( startrot );
					i = -Mathf.PI / 2;
				}
			}
			// The angle is 90 + (startrot + g)·sin(i) + g, where g is 180 when gravity is 0 or
			// less. With positive gravity and startrot 45, the mace swings between 45 and 135
			// degrees, and starting i at π/2 begins the swing at 135.
			float start = 90 + ( startrot + ( ( Globals.gravity <= 0 ) ? 180 : 0 ) ) * Mathf.Sin ( i ) + ( ( Globals.gravity <= 0 ) ? 180 : 0 );
			Vector3 angles = this.transform.eulerAngles;
			angles.z = start;
			this.transform.eulerAngles = angles;
			// A smaller start angle gives a faster swing. For example, startrot 45 advances the
			// phase by 315/8000·50, about 1.97 per second.
			i += ( 360 - Mathf.Abs ( startrot ) ) / 8000 * Time.deltaTime * 50;
		}
		line.transform.localPosition = transform.localPosition;
		line.SetActive ( showline );
		if ( !main.planted ) {
			showline = true;
			var mousepos = new Vector2 ( Camera.main.ScreenToWorldPoint ( Input.mousePosition ).x , Camera.main.ScreenToWorldPoint ( Input.mousePosition ).y );
			DrawLineTo ( new Vector2 ( Mathf.Round ( mousepos.x / 0.32f ) * 0.32f , Mathf.Round ( mousepos.y / 0.32f ) * 0.32f ) );
			endpos = new Vector2 ( Mathf.Round ( ( mousepos.x - transform.position.x ) / 0.32f ) * 0.32f, Mathf.Round ( ( mousepos.y - transform.position.y ) / 0.32f ) * 0.32f );
			startpos = this.transform.position;
		}
		else
			line.transform.position = startpos;
		// Above y 5.4 with Globals.saveblocks set, dontreset is raised. On reset it is cleared
		// when Guy stands at the room entrance, or when the game is neither testing nor playing.
		if ( transform.position.y > 5.4f )
			if ( Globals.saveblocks )
				dontreset = true;
		var isguyatentrance = Vector2.Distance ( guy.transform.position, guy.roomentrance ) < 0.1f;
		var isntingameandnottesting = ( !Globals.testing ) && ( !Globals.playing );
		if ( Globals.reset )
			if ( isguyatentrance || isntingameandnottesting )
				dontreset = false;
		if ( Globals.reset ) {
			// Reset reloads originalstartrot and applies only the positive-gravity mirroring,
			// whatever the current gravity is.
			startrot = originalstartrot;
			i = Mathf.PI / 2;
			if ( startrot > 180 ) {
				startrot = 180 - ( startrot - 180 );
				print ( startrot );
				i = -Mathf.PI / 2;
			}
		}
	}

	public virtual void DrawLineTo ( Vector2 pos ) {
		float distance = Vector2.Distance ( line.transform.position, pos );
		Vector3 linescale = line.transform.localScale;
		linescale.x = distance;
		line.transform.localScale = linescale;
		// Adding 180 to the Atan2 angle turns the object to face away from the direction toward
		// the target.
		var angle = Mathf.Atan2 ( pos.y - transform.position.y, pos.x - transform.position.x ) / Mathf.PI * 180 + 180;
		Vector3 angles = transform.eulerAngles;
		angles.z = angle;
		transform.eulerAngles = angles;
		startrot = transform.eulerAngles.z - 90;
		originalstartrot = startrot;
		i = Mathf.PI / 2;
		// Under positive gravity, angles over 180 are mirrored about 180 (270 becomes 90), and the
		// phase starts at −π/2 so the sine begins at −1. Under negative gravity, angles over 180
		// are shifted down by 360, while angles between 0 and 180 are negated and get the same
		// phase flip.
		if ( ( startrot > 180 ) && ( Globals.gravity > 0 ) ) {
			startrot = 180 - ( startrot - 180 );
			print ( startrot );
			i = -Mathf.PI / 2;
		}
		if ( ( startrot > 180 ) && ( Globals.gravity < 0 ) )
			startrot -= 360;

		if ( ( startrot < 180 ) && ( startrot > 0 ) && ( Globals.gravity < 0 ) ) {
			startrot = -startrot;
			print ( startrot );
			i = -Mathf.PI / 2;
		}
		foreach ( Transform child in chain.transform ) {
			Destroy ( child.gameObject );
		}
		// The chain has line length × 3 pieces, rounded, spaced 0.33 apart along local x. A length
		// of 0.96 gives 3 pieces, and the mace is placed at local x equal to that length.
		var distan = Mathf.Round ( line.transform.localScale.x * 3 );
		for ( var i = 0 ; i < distan ; i++ ) {
			var piece = Instantiate ( chainpiece );
			piece.transform.parent = chain.transform;
			piece.transform.localPosition = new Vector2 ( i * 0.33f, 0 );
			var dir = 0;
			Vector3 pieceangles = piece.transform.localEulerAngles;
			pieceangles.z = dir;
			piece.transform.localEulerAngles = pieceangles;
			piece.transform.localScale = new Vector2 ( 1, 1 );
		}
		var localScaleX = line.transform.localScale.x;
		Vector3 maceposition = mace.transform.localPosition;
		maceposition.x = localScaleX;
		mace.transform.localPosition = maceposition;
	}
}
