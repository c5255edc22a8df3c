/*
 * Mirrors another DynamicText's text onto this one every frame. This runs in LateUpdate, after the
 * source's Update changes for that frame.
 */
using UnityEngine;

[System.Serializable]
public class CopyText : MonoBehaviour
{
	public DynamicText textToCopy;
	DynamicText dt;

	void Start ()
	{
		dt = GetComponent (typeof(DynamicText)) as DynamicText;
	}

	void LateUpdate ()
	{
		dt.SetText (textToCopy.GetText ());
	}
	

	
	
	
}
