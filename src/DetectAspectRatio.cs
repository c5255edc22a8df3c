using UnityEngine;

[System.Serializable]
public class DetectAspectRatio : MonoBehaviour
{

	void Start ()
	{
		if ((((float)Screen.width + 0) / ((float)Screen.height + 0)) <= 1.51f) {
		} else
			Globals.stillCamera = true;

	}

	void Update ()
	{
		
	}
	

	
	
	
}
