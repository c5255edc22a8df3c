/*
 * A component with no behaviour, since Start and Update are both empty.
 */
using UnityEngine;

[System.Serializable]
public class DestroyIfNotTouchscreen : MonoBehaviour
{

	void Start ()
	{

	}

	void Update ()
	{
		
	}
	

	
	
	
}
