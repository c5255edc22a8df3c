/*
 * Runs one collectible key. Touching it adds a key, records its ID, flies it to a fixed target
 * while tinting it, then parks it far away. IDs move through three global lists: unconfirmed,
 * room-confirmed when Globals.saveblocks is set, and level-confirmed on a level change. Resets
 * discard lists and subtract them from Globals.keys. A key whose ID stays listed remains parked;
 * others return to their local origin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class KeysCode : MonoBehaviour {
	public GuyCode guy;
	/// <summary>
	/// Starts at (100, 100) so the first Update normally runs the level-change branch, promoting
	/// any pending IDs to level-confirmed.
	/// </summary>
	Vector2 currentlevel = new Vector2(100, 100);
	/// <summary>
	/// World position the key flies toward after collection.
	/// </summary>
	Vector2 keytarget = new Vector2(7.8f, -4.1f);
	public bool collect;
	public float i;
	/// <summary>
	/// An x of 999 marks the start position as unknown; Start records it only during play or
	/// testing.
	/// </summary>
	Vector2 startpos = new Vector2(999, 999);
	public AnimationCurve curve;
	SpriteRenderer sr;
	
	public virtual void Start () {
		this.guy = ((GuyCode)(GameObject.Find("Guy").GetComponent(typeof(GuyCode))));
		if (Globals.testing || Globals.playing) {
			this.startpos = ((Vector2)(this.transform.position));
		}
		this.sr = ((SpriteRenderer)(this.GetComponent(typeof(SpriteRenderer))));
	}
	
	public virtual void Update () {
		// A collected key is moved to local y 500, out of view; keys already at y 99 or above are
		// skipped.
		if (!(this.transform.localPosition.y >= 99)) {
			if ((IsThisKeyCollected())) {
				Vector3 tz = this.transform.localPosition;
				tz.y = 500;
				this.transform.localPosition = tz;
			}
		}
		// On a new level the key returns to its local origin, pending IDs are promoted, and any
		// flight stops; a kept ID parks it again next frame.
		if ((this.currentlevel != Globals.currentlevel)) {
			this.transform.localPosition = (Vector2.zero);
			this.currentlevel = Globals.currentlevel;
			LevelConfirmKeys();
			this.collect = false;
		}
		// True when the guy is within 0.1 units of his room entrance.
		bool a = ((Vector2.Distance(((Vector2)(this.guy.transform.position)), this.guy.roomentrance) < 0.1f));
		if (Globals.reset) {
			// At the entrance a reset also drops room-confirmed keys; outside play and testing it
			// drops every list and zeroes Globals.keys.
			if ((a || !Globals.testing && !Globals.playing)) {
				if (a) {
					RemoveUnconfirmedKeys(true, false);
				}
				if (!Globals.testing && !Globals.playing) {
					RemoveUnconfirmedKeys(true, true);
				}
				// Same colour the collection tint starts from.
				this.sr.color = (new Color32(((byte)(206)), ((byte)(195)), ((byte)(51)), ((byte)(255))));
			}
		}
		//Be sure to recover the start position at the start of every level, but only the start.
		if (!Globals.reset && this.startpos.x == 999) {
			this.startpos = ((Vector2)(this.transform.position));
		}
		if (Globals.reset) {
			this.sr.color = (new Color32(((byte)(206)), ((byte)(195)), ((byte)(51)), ((byte)(255))));
			// Every reset drops this attempt's unconfirmed keys. A key no longer listed goes back
			// to its origin, and startpos x is set to 999 so the check above re-records it once
			// the reset ends.
			RemoveUnconfirmedKeys(false, false);
			if (!(IsThisKeyCollected()) && this.startpos.x != 999) {
				print(startpos.x);
				this.transform.localPosition = (Vector2.zero);
				this.startpos.x = 999;
				this.i = 0;
				this.collect = false;
			}
		}
		// Each frame saveblocks is set, pending IDs become room-confirmed.
		if (Globals.saveblocks) {
			RoomConfirmKeys();
		}
		if (this.collect) {
			// i grows 0.05 per frame, so the flight lasts about 20 frames; past 1 the key is sent
			// to y 500 at its start x, once, since the y check stops repeats.
			this.i += 0.05f;
			if ((this.i > 1)) {
				if (!(this.transform.position.y >= 100)) {
					print("FAIL2");
					Vector3 ty = this.transform.position;
					ty.y = 500;
					this.transform.position = ty;
					Vector3 tx = this.transform.position;
					tx.x = this.startpos.x;
					this.transform.position = tx;
				}
			} else {
				Vector3 tsy = this.transform.position;
				tsy.y = this.startpos.y;
				this.transform.position = tsy;
				Vector3 tmx = this.transform.position;
				// x moves linearly; e.g. start x 2 at i 0.5 gives 2 + (7.8 - 2) * 0.5 = 4.9.
				tmx.x = ((startpos.x) + (((keytarget.x) - (startpos.x)) * (this.i)));
				this.transform.position = tmx;
				Vector3 tmy = this.transform.position;
				// y uses the curve's value at i as its factor, so the curve shapes the vertical
				// path.
				tmy.y = ((startpos.y) + (((keytarget.y) - (startpos.y)) * (curve.Evaluate(this.i))));
				this.transform.position = tmy;
				Color cr = this.sr.color;
				// Each channel blends from (206, 195, 51) to (255, 255, 255) in 0–255 units; at i
				// 0.5 red is (206 + 24.5) / 255 ≈ 0.904.
				cr.r = (((206) + 49f * (this.i))) / 255;
				this.sr.color = cr;
				Color cg = this.sr.color;
				cg.g = (((195) + 60f * (this.i))) / 255;
				this.sr.color = cg;
				Color cb = this.sr.color;
				cb.b = (((51) + 204f * (this.i))) / 255;
				this.sr.color = cb;
			}
		}
	}
	
	/// <summary>
	/// Both enter and stay route to HitCode; the collect flag keeps one contact from counting the
	/// key twice.
	/// </summary>
	public virtual void OnTriggerStay2D (Collider2D coll) {
		HitCode(coll);
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		HitCode(coll);
	}
	
	public virtual void HitCode (Collider2D coll) {
		//Only if not already collected and the guy is playing the level.
		if (!this.collect && this.guy.enabled) {
			if (((coll.gameObject).tag == "bomb" || (coll.gameObject).tag == "guy" || (coll.gameObject).tag == "balloonproof")) {
				CollectKey();
				this.collect = true;
				// The flight starts from wherever the key is at the moment of collection.
				this.startpos = ((Vector2)(this.transform.position));
			}
		}
	}
	
	public virtual void CollectKey () {
		Globals.keys++;
		// The ID waits here until a save or level change confirms it. The pitch below climbs 0.05
		// per key from 0.8 and wraps every 8 keys; e.g. with 3 keys it plays at 0.95.
		Globals.unconfirmedkeys.Push((KeyID()));
		((AudioSource)(this.GetComponent(typeof(AudioSource)))).pitch = (0.8f + (((float) (Globals.keys % 8)) / 20));
		((AudioSource)(this.GetComponent(typeof(AudioSource)))).Play();
	}
	
	/// <summary>
	/// Copies every unconfirmed ID onto the room-confirmed list, then empties the unconfirmed list.
	/// </summary>
	public virtual void RoomConfirmKeys () {
		foreach (object i in Globals.unconfirmedkeys){
			Globals.roomconfirmedkeys.Push(i);
		}
		((System.Collections.CollectionBase)(Globals.unconfirmedkeys)).Clear();
	}
	
	public virtual void LevelConfirmKeys () {
		// Confirming the room first means no pending ID is skipped before room-confirmed IDs move
		// to level-confirmed.
		RoomConfirmKeys();
		foreach (object i in Globals.roomconfirmedkeys){
			Globals.levelconfirmedkeys.Push(i);
		}
		((System.Collections.CollectionBase)(Globals.roomconfirmedkeys)).Clear();
	}
	
	/// <summary>
	/// Subtracts discarded IDs from Globals.keys. Unconfirmed ones always go; room-confirmed ones
	/// go when room is set; level clears level-confirmed and zeroes the count.
	/// </summary>
	public virtual void RemoveUnconfirmedKeys (bool room, bool level) {
		Globals.keys -= Globals.unconfirmedkeys.length;
		((System.Collections.CollectionBase)(Globals.unconfirmedkeys)).Clear();
		if (room) {
			Globals.keys -= Globals.roomconfirmedkeys.length;
			((System.Collections.CollectionBase)(Globals.roomconfirmedkeys)).Clear();
		}
		if (level) {
			Globals.keys = 0;
			((System.Collections.CollectionBase)(Globals.levelconfirmedkeys)).Clear();
		}
	}
	
	/// <summary>
	/// Built from the level coordinates and the parent's position over 0.32, so the key's own
	/// flight never changes it; e.g. level (10, 11) with parent at (0.64, -0.32) gives
	/// "l10|11p2|-1".
	/// </summary>
	public virtual string KeyID () {
		return (((((((("l" + Globals.currentlevel.x) + "|") + Globals.currentlevel.y) + "p") + ((((this.transform.parent).transform.position.x) / 0.32f)) + "|") + ((((this.transform.parent).transform.position.y) / 0.32f)))));
	}
	
	/// <summary>
	/// Searches all three lists in turn for this key's ID, rebuilding KeyID for each comparison.
	/// </summary>
	public virtual bool IsThisKeyCollected () {
		int i = 0;
		for (; i < Globals.unconfirmedkeys.length; i++) {
			if (object.Equals(Globals.unconfirmedkeys[i], KeyID())) {
				return true;
			}
		}
		i = 0;
		for (; i < Globals.roomconfirmedkeys.length; i++) {
			if (object.Equals(Globals.roomconfirmedkeys[i], KeyID())) {
				return true;
			}
		}
		i = 0;
		for (; i < Globals.levelconfirmedkeys.length; i++) {
			if (object.Equals(Globals.levelconfirmedkeys[i], KeyID())) {
				return true;
			}
		}
		return false;
	}
}
