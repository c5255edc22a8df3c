using UnityEngine;
using TMPro;
[System.Serializable]
public class SoundButton : MonoBehaviour
{
	DynamicText dt;
	// Use this for initialization
	public virtual void Start()
	{
		dt = (DynamicText)transform.GetChild(0).gameObject.GetComponent(typeof(DynamicText));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (AudioListener.volume == 1) {
			dt.SetText ("Sound: on");
		} else {
			dt.SetText ("Sound: off");
		}
	}

	public virtual void OnMouseDown()
	{
		AudioListener.volume = 1 - AudioListener.volume;
	}
}
