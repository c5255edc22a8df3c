/*
 * Turns green when the player's respawn point is here and red otherwise. When the player touches a
 * checkpoint that is not already the respawn point, it plays a sound, spins, becomes the new
 * respawn with zero velocity and the current gravity, and saves the fans state to restore on
 * reset.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckpointCode : MonoBehaviour
{
	SpriteRenderer sr;
	GuyCode guy;
	int turnback = -1;
	
	public virtual void Start(){
		sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		guy = (GuyCode)GameObject.Find("Guy").GetComponent(typeof(GuyCode));
	}
	
	public virtual void Update(){
		if(guy.startpos == (Vector2)transform.position){
			sr.color = new Color32(73,136,103,255);
		}else{
			sr.color = new Color32(180,73,44,255);
		}

		// After a touch sets turnback to 1, the next Update lowers it to 0 and the one after
		// clears saveblocks, so the flag stays set for one full frame; afterwards the counter
		// keeps going below zero.
		if(turnback == 0){
			Globals.saveblocks = false;
		}
		turnback--;
	}
	
	public virtual void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "guy"){
			if(((GuyCode)coll.gameObject.GetComponent(typeof(GuyCode))).startpos != (Vector2)transform.position){
				((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).checkpoint.Play();
				((SpinAround)gameObject.GetComponent(typeof(SpinAround))).Spin();
				((GuyCode)coll.gameObject.GetComponent(typeof(GuyCode))).startpos = (Vector2)transform.position;
				((GuyCode)coll.gameObject.GetComponent(typeof(GuyCode))).startvel = Vector2.zero;
				((GuyCode)coll.gameObject.GetComponent(typeof(GuyCode))).startgrav = Globals.gravity;
				Globals.saveblocks = true;
				turnback = 1;
				Globals.resetfans = Globals.fans;
			}
		}
	}
	
	public virtual void Main(){
	}
}
