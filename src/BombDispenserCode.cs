/*
 * Outside play and testing, parks its bomb at local x -100; during play, a bomb still parked there
 * is reset back under the dispenser.
 */
using UnityEngine;
using System;

[Serializable]
public class BombDispenserCode : MonoBehaviour
{
	public GameObject bomb;
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		if(Globals.playing || Globals.testing){
			if(!(bomb.transform.localPosition.x >= -50)){
				((BombCode)bomb.GetComponent(typeof(BombCode))).Reset();
			}
		}else{
			bomb.transform.localPosition = new Vector2(-100,0);
		}
	}
	
	public virtual void Main(){
	}
}
