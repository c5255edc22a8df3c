/*
 * Clicking slides the panel, and when allLevels is set it first clears the minimum-rating filter
 * to "0".
 */
using UnityEngine;

[System.Serializable]
public class ClickToSlide : MonoBehaviour
{
	public SlideRight sc;
	public bool allLevels;

	void Start ()
	{	
	}

	void Update ()
	{
	}

	void OnMouseDown ()
	{
		if (allLevels) {
			Globals.plminrating = "0";
		}
		sc.Slide ();
	}
}
