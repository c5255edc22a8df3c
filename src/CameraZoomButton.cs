/*
 * Toggles Globals.stillCamera on click and shows whether camera zoom is low or high.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraZoomButton : MonoBehaviour
{
	DynamicText dt;
	public UnityEngine.GameObject clearbutton;
	
	public virtual void Start(){
		dt = transform.GetChild(0).gameObject.GetComponent<DynamicText>();
		
		// On screens wider than 7:4, for example 16:9 at about 1.78, the camera is always still,
		// so this button is removed and the clear button moves into its place.
		if((float)Screen.width / (float)Screen.height > 7f/4){
			Globals.stillCamera = true;
			clearbutton.transform.position = transform.position;
			Destroy(gameObject);
		}
	}
	
	public virtual void Update(){
		if(Globals.stillCamera){
			dt.SetText("Camera zoom: low");
		}else{
			dt.SetText("Camera zoom: high");
        }
	}
	
	public virtual void OnMouseDown(){
		Globals.stillCamera = !Globals.stillCamera;
	}
	
	public virtual void Main(){
	}
}
