/*
 * At Start, destroys its own object when Globals.is43 is set.
 */
using UnityEngine;

[System.Serializable]
public class DestroyIf43 : MonoBehaviour
{

	void Start ()
	{
	
		if (Globals.is43)
			Destroy (gameObject);

	}

	void Update ()
	{
		
	}
}
