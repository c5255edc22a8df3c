/*
 * At Start, calls the host page's parent.cmgGameEvent function with startOrReplay and the current
 * world number as a string.
 */
using UnityEngine;

[System.Serializable]
public class JallavoEvent : MonoBehaviour
{
	public string startOrReplay;

	void Start ()
	{
		Application.ExternalCall ("parent.cmgGameEvent", startOrReplay, string.Empty + Globals.currentworld);
	}

	void Update ()
	{
	}
}
