/*
 * Sets Globals.stillCamera when width/height is above 1.51, as with 16:9 (1.78). Otherwise it
 * leaves the flag unchanged.
 */
using UnityEngine;

[System.Serializable]
public class DetectAspectRatio : MonoBehaviour
{

	void Start ()
	{
		if (((float)Screen.width / (float)Screen.height) <= 1.51f) {
		} else
			Globals.stillCamera = true;

	}

	void Update ()
	{
		
	}
	

	
	
	
}
