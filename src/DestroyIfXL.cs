/*
 * At Start, destroys its own object when Globals.xl is set.
 */
using UnityEngine;

[System.Serializable]
public class DestroyIfXL : MonoBehaviour
{

	void Start ()
	{
	
		if (Globals.xl)
			Destroy (gameObject);

	}

	void Update ()
	{
		
	}

}
