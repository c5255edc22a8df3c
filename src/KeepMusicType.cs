/*
 * Each frame shows the label in musictypes indexed by the Music object's MusicCode.musictype, so
 * the array must cover every value that field takes.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepMusicType : MonoBehaviour {
	public string[] musictypes;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		((DynamicText)(this.GetComponent(typeof(DynamicText)))).SetText(musictypes[((MusicCode)(GameObject.Find("Music").GetComponent(typeof(MusicCode)))).musictype]);
	}
}
