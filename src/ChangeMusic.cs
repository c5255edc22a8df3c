/*
 * At Start, sets the music type on the Music object, using worldcode[1] parsed as an integer when
 * toLevelMusic is set and that string is non-empty, and changeTo otherwise.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeMusic : MonoBehaviour
{
	public int changeTo;
    public bool toLevelMusic;

	public virtual void Start(){
        if(toLevelMusic && Globals.worldcode[1].Length > 0) {
            changeTo = int.Parse(Globals.worldcode[1]);
        }
        ((MusicCode)GameObject.Find("Music").GetComponent(typeof(MusicCode))).musictype = changeTo;
	}
	
	public virtual void Update(){

	}
	
	public virtual void Main(){
	}
}
