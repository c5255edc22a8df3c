/*
 * When no levels are complete and Globals.pp is false, sets the AlignToSide offset to -5 and
 * leaves the object in place.
 */
using UnityEngine;

[System.Serializable]
public class DestroyIfFirstLevel : MonoBehaviour
{

	void Start ()
	{
		if (Globals.levelscomplete.Length == 0 && !Globals.pp)
			((AlignToSide)GetComponent (typeof(AlignToSide))).offset = -5;
	

	}

	void Update ()
	{
		
	}
}
