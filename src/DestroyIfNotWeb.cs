/*
 * At Start, destroys its own object unconditionally.
 */
using UnityEngine;

[System.Serializable]
public class DestroyIfNotWeb : MonoBehaviour
{

	void Start ()
	{
		Destroy (gameObject);
	

	}

	void Update ()
	{
		
	}
}
