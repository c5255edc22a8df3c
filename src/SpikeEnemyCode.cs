/*
 * Drives a spinning enemy whose rotation follows an animation curve. When the player touches it,
 * the enemy dies only if the player meets it from the side away from gravity and its angle is in
 * the ready range. Any other touch sets Globals.reset. A killed enemy is moved to local y 50 and,
 * with saveblocks set, stays there through resets until the player is back at the room entrance or
 * build mode is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class SpikeEnemyCode : MonoBehaviour
{
	/// <summary>
	/// Counts down each Update; it is set to 1 on a fatal touch, and when it reaches 0
	/// Globals.reset is cleared, which is on the second Update after the hit.
	/// </summary>
	public int turnback;
	private GuyCode guy;
	private bool dontreset;
	public GameObject enemydeathfx;
	private Vector2 deathpos;
	public AudioClip death1;
	public AudioClip death2;
	private Vector2 currentlevel = new Vector2 (100, 100);
	public AnimationCurve rotationanim;
	public float i;

	// Use this for initialization
	public SpikeEnemyCode()
	{
		// Starting at -1 keeps the countdown from reaching 0 until a hit sets it.
		turnback = -1;
	}

	public virtual void Start()
	{
		guy = (GuyCode)GameObject.Find("Guy").GetComponent(typeof(GuyCode));
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Advances the curve time by 0.6 per second at any frame rate.
		i += 0.01f * Time.deltaTime * 60;
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 360 * rotationanim.Evaluate(i));
		
		if (!(currentlevel == Globals.currentlevel)) {
			dontreset = false;
			transform.localPosition = Vector2.zero;
			currentlevel = Globals.currentlevel;
			i = 0;
		}
		if (turnback == 0) {
			Globals.reset = false;
			i = 0;
		}
		turnback--;
		// A y above 5.4 means the enemy was killed and moved out of play.
		if (transform.position.y > 5.4f) {
			if (Globals.saveblocks) {
				dontreset = true;
			}
		}
		bool ifinspawn = Vector2.Distance(guy.transform.position, guy.roomentrance) < 0.1f;
		bool ifinbuild = !Globals.testing && !Globals.playing;
		if (Globals.reset) {
			if (ifinspawn || ifinbuild) {
				dontreset = false;
			}
		}
		if (Globals.reset && !(dontreset)) {
			transform.localPosition = Vector2.zero;
			i = 0;
		}
	}

	public virtual void LateUpdate()
	{
		if (transform.position.y > 5.4f) {
			enemydeathfx.transform.position = deathpos;
		}
	}
	public virtual void OnTriggerStay2D(Collider2D coll)
	{
		HitCode(coll);
	}
	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		HitCode(coll);
	}
	public virtual void HitCode(Collider2D coll)
	{
		if (coll.gameObject.tag == "bomb") {
			((BombCode)coll.gameObject.GetComponent(typeof(BombCode))).Explode();
		}
		if (coll.gameObject.tag == "guy") {
			if (Globals.gravity > 0) {
				// With positive gravity the player must be more than 0.16 above the enemy's centre
				// to stomp it.
				if (coll.gameObject.transform.position.y > transform.position.y + 0.16f) {
					Kill();

					Rigidbody2D rbody = (Rigidbody2D)coll.gameObject.GetComponent(typeof(Rigidbody2D));
					// Gives the player an upward bounce of at least 10.
					if (rbody.velocity.y < 10) {
						rbody.velocity = new Vector2 (rbody.velocity.x, 10);
					}
				} else {
					Globals.reset = true;
					turnback = 1;
				}
			} else {
				if (coll.gameObject.transform.position.y < transform.position.y - 0.16f) {
					Kill();

					Rigidbody2D rbody = (Rigidbody2D)coll.gameObject.GetComponent(typeof(Rigidbody2D));
					if (rbody.velocity.y > -10) {
						rbody.velocity = new Vector2 (rbody.velocity.x, -10);
					}
				} else {
					Globals.reset = true;
					turnback = 1;
				}
			}
		}
	}

	public virtual void Kill()
	{
		if (ReadyToDie ()) {
			deathpos = transform.position;
			AudioSource deathsound = ((Random.value <= 0.5f) ? ((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).enemy2 : ((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).enemy1);
			deathsound.pitch = 0.975f + (Random.value * 0.05f);
			deathsound.Play ();
			// Moving the enemy up to y 50 takes it out of play without destroying it.
			transform.localPosition = new Vector3 (transform.localPosition.x, 50, transform.localPosition.z);
			((Animator)enemydeathfx.GetComponent(typeof(Animator))).SetTrigger ("hit");
			enemydeathfx.transform.position = deathpos;
		} else {
			Globals.reset = true;
			turnback = 1;
		}
	}

	public virtual bool ReadyToDie()
	{
		// Unity reports this angle from 0 to 360, so with positive gravity 45 or 300 counts as
		// ready, while 180 does not.
		float euler = transform.localEulerAngles.z;
		if (Globals.gravity > 0) {
			return euler < 90 || euler > 270;
		}
		print(euler);
		return euler > 90 && euler < 270;
	}
}
