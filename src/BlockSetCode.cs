/*
 * Shows a block list while the mouse button is held. Open saves the selected type, clears it to -1
 * and shows the list; LateUpdate closes the list once the button is released and hides it on the
 * next frame.
 */
using UnityEngine;
using System;

[Serializable]
public class BlockSetCode : MonoBehaviour
{
	public bool open;
	public GameObject list;
	public int featuredblock;
    public int oldtype;
	
	public virtual void Start(){
	}
	
	public virtual void LateUpdate(){
		if(!open){
			list.SetActive(false);
		}
		if(open && !Input.GetMouseButton(0)){
			open = false;
		}
	}
	
	public virtual void Open(){
        oldtype = Globals.typeselected;
		Globals.typeselected = -1;
		open = true;
		list.SetActive(true);
		GameObject.Find("MenuButtonSFX").GetComponent<AudioSource>().Play();
	}
	
	public virtual void Main(){
	}
}
