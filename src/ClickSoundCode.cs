/*
 * Plays the sound on the MenuButtonSFX object whenever this object is clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class ClickSoundCode : MonoBehaviour
{
	public ClickSoundCode(){
	}
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		  
	}
	
	public virtual void OnMouseDown(){
		GameObject.Find("MenuButtonSFX").GetComponent<AudioSource>().Play();
	}
	
	public virtual void Main(){
	}
}
