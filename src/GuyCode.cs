/*
 * Drives the player character. Each Update reads keyboard or mouse input into a target speed,
 * probes below the feet with short linecasts to detect ground, ice and moving blocks, and launches
 * an automatic jump whenever ground contact is lost. FixedUpdate eases the Rigidbody2D toward the
 * target speed and caps vertical speed. In editor mode, crossing a screen edge calls ChangeRoom,
 * which either pushes the character back or records new spawn values and parks it off-screen for a
 * few frames before placing it in the next room. Resets run through Globals.reset, and the R key
 * gives a soft restart on press and a hard restart when held.
 */
using UnityEngine;
using System;

[Serializable]
public class GuyCode : MonoBehaviour
{
	Animator anim;
	
	public GameObject graphics;
	
	public float tarvel;
	
	float vel;
	
	Rigidbody2D rb;
	
	public bool jumping = true;
	
	public Vector2 startpos;
	
	public Vector2 roomentrance;
	
	public bool editormode;                 
	
	/// <summary>
	/// Frames left before the character is dropped at tarpos after a room change. -1 means no
	/// change is pending.
	/// </summary>
	int changepos = -1;
	
	Vector2 tarpos;
	
	float fixy;
	
	public Vector2 startvel;
	
	public int startgrav;
	
	public AudioSource jumpsound;
	
	public AudioSource walksound;
	
	AudioSource deathsound;
	
	float jumpi;
	
	/// <summary>
	/// Counts down every frame. When it reaches exactly 0, Globals.reset is cleared, and it keeps
	/// going negative afterwards.
	/// </summary>
	int turnback = -1;
	
	/// <summary>
	/// Frames during which edge crossing is ignored after a room change, so the new position cannot
	/// trigger another change.
	/// </summary>
	int blockchange;
	
	public ClickToStopTest stopper;
	
	bool touchingice;
	
	bool gravmod;
	
	public void Start ()
	{
		Globals.keys = 0;
		startpos = transform.position;
		roomentrance = startpos;
		anim = (Animator)graphics.GetComponent(typeof(Animator));
		rb=(Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		jumpsound = (AudioSource)GetComponent(typeof(AudioSource));
		deathsound = (AudioSource)transform.GetChild(0).GetComponent(typeof(AudioSource));
	}

	public void OnEnable ()
	{
		// 決まった場所にスポーンできるようにするため、gravとstartpos、startvel、jumpingを決めている
		startgrav = 3;
		startpos = transform.position;
		roomentrance = startpos;
		startvel = Vector2.zero;
		jumping = true;
		changepos = -1;
	}

	/// <summary>
	/// Set to 50 on every reset frame. While it is positive, ChangeRoom treats every target as
	/// missing.
	/// </summary>
	int roomchangestopper = -1;
	int walkcounter;
	/// <summary>
	/// The walk sound plays when walkcounter % 17 equals this value, so it must be 0 to 16 for
	/// steps to be heard.
	/// </summary>
	public int walktime;

	public void Update () {
		roomchangestopper--;
		
		// Gravity direction: 1 for positive gravity, -1 for zero or negative. Probe offsets and
		// facing are multiplied by it.
		int d = Globals.gravity <= 0 ? -1 : 1;
		
		// Runs on every frame while reset is set, which is two frames after Restart. Each time it
		// re-places the player at startpos with startvel and startgrav.
		if (Globals.reset)
		{
			Globals.gravity = startgrav;
			Globals.fans = Globals.resetfans;
			roomchangestopper = 50;
			rb.velocity = startvel;
			transform.position = startpos;
			jumping = true;
			transform.localScale = new Vector2(1,1);
			deathsound.Play();
		}
		
		
		turnback--;
		// Trace: Restart sets turnback to 2 after this point in a frame. The next frame brings it
		// to 1, and the one after to 0, which clears reset.
		if (turnback == 0)
			Globals.reset = false;
			
		rb.gravityScale = (float)Globals.gravity;
		
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) tarvel = 3;
		else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) tarvel = -3;
		else tarvel = 0;
		
		// Mouse input overrides keys: holding the button right of the camera center gives +3, left
		// of it gives -3. stopmoving beats both.
		if (Globals.stopmoving) tarvel = 0;
		else if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > Camera.main.transform.position.x && Input.GetMouseButton(0)) tarvel = 3;
		else if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < Camera.main.transform.position.x && Input.GetMouseButton(0)) tarvel = -3;
		
		if (anim.GetBool("running") && !anim.GetBool("jumping"))
		{
			walkcounter ++;
			
			if (walkcounter % 17 == walktime)
			{
				// Pitch alternates: if the current pitch is below 1, the next step gets 1 to 1.1,
				// otherwise 0.9 to 1.0.
				walksound.pitch = walksound.pitch < 1 ? 1 + UnityEngine.Random.value * 0.1f : 0.9f + UnityEngine.Random.value * 0.1f;
				walksound.Play();
			}
		}
		else walkcounter = 0;
		
		// Facing is mirrored by d, so under flipped gravity the sign of the sprite's x scale is
		// inverted.
		if (tarvel > 0) transform.localScale = new Vector3(d, transform.localScale.y, transform.localScale.z);
		else if (tarvel < 0) transform.localScale = new Vector3(-d, transform.localScale.y, transform.localScale.z);
		
		// The feet probes are 0.4 long while airborne and 0.5 while grounded, so landing needs
		// closer contact than staying on the ground.
		if (
			(jumping && TouchingLayerAtPoint(-0.1f, -0.4f*d,"blocks") || jumping && TouchingLayerAtPoint(0.1f, -0.4f*d,"blocks")) ||
			(!jumping && (TouchingLayerAtPoint(-0.1f, -0.5f*d,"blocks") || TouchingLayerAtPoint(0.1f, -0.5f*d,"blocks")))
			)
		{
			// On the landing frame the jump animation ends and the step sound plays once.
			if (anim.GetBool("jumping"))
			{
				anim.SetBool("jumping",false);
				walksound.Play();
			}
			
			jumping = false;
			
			RaycastHit2D center = TouchingLayerAtPoint(0, -0.4f*d,"blocks");
			RaycastHit2D right = TouchingLayerAtPoint(0.11f, -0.6f*d,"blocks");
			RaycastHit2D left = TouchingLayerAtPoint(-0.11f, -0.6f*d,"blocks");
			
			// The ice probes reach 0.6 deep at ±0.11, a little wider and deeper than the ground
			// probes.
			if (center && center.transform.gameObject.tag == "ice" || (left && left.transform.gameObject.tag == "ice" || right && right.transform.gameObject.tag == "ice")) touchingice = true;
			else touchingice = false;
		}
		else if (
				jumping && TouchingLayerAtPoint(0, -0.4f*d,"bombs") ||
				!jumping && (TouchingLayerAtPoint(-0.1f, -0.6f*d,"bombs") || TouchingLayerAtPoint(0.1f, -0.6f*d,"bombs"))
				)
		{
			// Bombs count as ground only for the animation. The jumping flag and velocity are left
			// as they are.
			anim.SetBool("jumping",false);
			touchingice = false;
		}
		else
		{
			touchingice = false;
			// Losing ground while grounded starts a jump with no input: vertical speed is set to
			// 10 against gravity unless it already exceeds that. For example, walking off a ledge
			// at vy 0 becomes vy 10.
			if (!jumping)
			{
				if(d > 0){
					if (rb.velocity.y < 10) { rb.velocity = new Vector2(rb.velocity.x, 10); jumpi ++; jumpsound.pitch = 0.9f + UnityEngine.Random.value * 0.2f; jumpsound.Play(); }
				}else{
					if (rb.velocity.y > -10) { rb.velocity = new Vector2(rb.velocity.x, -10); jumpsound.pitch = 0.9f + UnityEngine.Random.value * 0.2f; jumpsound.Play(); }
				}
				
				jumping = true;
			}
			anim.SetBool("jumping",true);
		}
		
		if (tarvel == 0) anim.SetBool("running",false);
		else anim.SetBool("running",true);
		
		if (TouchingLayerAtPoint(0, -0.6f*d,"movingblock"))
		{
			// Carries the player by the block's velocity scaled by deltaTime * 50, backwards when
			// the block is not moving forwards.
			MovingBlockCode mb = (MovingBlockCode)TouchingLayerAtPoint(0, -0.6f*d,"movingblock").transform.parent.gameObject.GetComponent(typeof(MovingBlockCode));
			if (mb.forwards) rb.position = rb.position + mb.velocity * Time.deltaTime * 50;
			else rb.position = rb.position - mb.velocity * Time.deltaTime * 50;
		}
		
		if (changepos > -1) changepos--;
		// Trace after ChangeRoom sets 2 while playing: the next frame brings it to 1 and the
		// player is parked at (-20,20) with vy held at fixy. The following frame brings it to 0
		// and the player is placed at tarpos. With 4, the park lasts three frames.
		if (changepos > 0) 
		{
			rb.velocity = new Vector2(rb.velocity.x, fixy);
			jumping = true;
			transform.position = new Vector2(-20,20);
		}
		
		if (changepos == 0) transform.position = tarpos;
		
		blockchange--;
		
		if (editormode && changepos < 0 && blockchange < 0)
		{
			// Entry positions sit just inside the opposite edges, so the new position does not
			// meet these bounds again. Leaving through the top moves to row y - 1 and keeps 1.5
			// times the rising speed, while a downward exit keeps only falling speed.
			if (transform.position.x > 9.5f) ChangeRoom(new Vector2(1,0),new Vector2(-9.45f,transform.position.y),0);
			else if (transform.position.x < -9.5f) ChangeRoom(new Vector2(-1,0),new Vector2(9.45f,transform.position.y),0);
			else if (transform.position.y > 5.3f) ChangeRoom(new Vector2(0,-1),new Vector2(transform.position.x,-4.61f),Mathf.Max(rb.velocity.y * 1.5f,0));
			else if (transform.position.y < -4.66f) ChangeRoom(new Vector2(0,1),new Vector2(transform.position.x,5.25f),Mathf.Min(rb.velocity.y,0));
		}
		
		// The first press soft-restarts at once and starts the hold timer at 1.
		if (Input.GetKeyDown(KeyCode.R))
		{
			rtimer ++;
			UpdateRestartBar();
			Restart();
		}
		
		if (Input.GetKeyUp(KeyCode.R))
		{
			rtimer = 0;
			UpdateRestartBar();
		}
		
		if (rtimer > 0)
		{
			// Adds about 2 per frame at 60 frames per second, so holding R passes 100 after
			// roughly 50 frames and triggers HardRestart.
			rtimer = rtimer + 2 * Time.deltaTime * 60;
			UpdateRestartBar();
		}
		
		if (rtimer > 100)
		{
			HardRestart();
			rtimer = 0;
			UpdateRestartBar();
		}
	}

	float rtimer;

	public GameObject bar;

	public void UpdateRestartBar ()
	{
		if (bar)
		{
			// Scales from 0 to about 1 as the hold timer goes from 0 to 100.
			float length = rtimer/100f;
			bar.transform.localScale = new Vector3(length, bar.transform.localScale.y, bar.transform.localScale.z);
		}
	}

	public void LateUpdate ()
	{
	}

	public void FixedUpdate ()
	{
		// Closes a quarter of the gap to tarvel each physics step, or 1/400 on ice. For example,
		// vx 0 toward 3 gives 0.75, then 1.3125.
		if (touchingice) rb.velocity = new Vector2(rb.velocity.x + (tarvel - rb.velocity.x)/400, rb.velocity.y);
		else rb.velocity = new Vector2(rb.velocity.x + (tarvel - rb.velocity.x)/4, rb.velocity.y);
		
		// Caps speed along gravity at 10. With gravity 0, neither cap applies.
		if (rb.velocity.y < -10 && Globals.gravity > 0) rb.velocity = new Vector2(rb.velocity.x, -10);
		if (rb.velocity.y > 10 && Globals.gravity < 0) rb.velocity = new Vector2(rb.velocity.x, 10);
	}

	public void Restart ()
	{
		Globals.reset = true;
		turnback = 2;
	}

	public void HardRestart ()
	{
		// Notifies the host page of a replay through Application.ExternalCall, then moves the body
		// out of the room. Setting startpos to roomentrance makes the reset frames bring it back
		// to where this room was entered.
		Application.ExternalCall("cmgGameEvent","replay","" + Globals.currentworld);
		transform.position = new Vector2(50,50);
		startpos = roomentrance;
		Globals.reset = true;
		Globals.resetfans = true;
		Globals.fans = true;
		turnback = 2;
	}

	public void ChangeRoom (Vector2 where, Vector2 newpos, float yspeed)
	{
		// The target index is (x + dx) + (y + dy) * 10 in worldcode. null + "" also gives an empty
		// string, so an unset slot counts as no room.
		if (Globals.currentlevel.x + where.x < 0 || Globals.currentlevel.y + where.y < 0 || Globals.worldcode[(int)(Globals.currentlevel.x + where.x + (Globals.currentlevel.y + where.y) * 10)] + "" == string.Empty || roomchangestopper > 0)
		{
			if (Globals.testing && roomchangestopper <= 0) stopper.Stop();
			
			// A refused exit puts the player back at the mirrored entry coordinate, e.g. leaving
			// right with newpos.x -9.45 sets x to 9.45.
			if (where.y == 0) transform.position = new Vector3(-newpos.x, transform.position.y, transform.position.z);
			if (where.x == 0) transform.position = new Vector3(transform.position.x, -newpos.y, transform.position.z);
		}
		else
		{
			Globals.resetfans = true;
			Globals.fans = true;
			
			// Entry velocity and gravity become the respawn values, so a later reset replays the
			// room entrance. The coroutine needs a ClickToChangeLevel component on this object.
			changepos = Globals.playing ? 2 : 4;
			tarpos = newpos;
			startpos = tarpos;
			startvel = rb.velocity;
			startgrav = Globals.gravity;
			StartCoroutine(((ClickToChangeLevel)GetComponent(typeof(ClickToChangeLevel))).ChangeLevel(where));
			jumping = true;
			fixy = yspeed;
			blockchange = 5;
			roomentrance = tarpos;
		}
	}

	public RaycastHit2D TouchingLayerAtPoint (double inputx, double inputy, string inputlayer)
	{
		// Linecasts from the body's center to the offset point, masked to one named layer. The hit
		// converts to true when something is struck.
		return Physics2D.Linecast(transform.position,new Vector2((float)(transform.position.x + inputx),(float)(transform.position.y + inputy)),1 << LayerMask.NameToLayer(inputlayer));
	}
}
