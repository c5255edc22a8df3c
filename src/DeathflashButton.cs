/*
 * Each frame, the child label shows the current death-flash colour. Clicking toggles
 * Globals.whiteflash between white and black.
 */
using UnityEngine;

[System.Serializable]
public class DeathflashButton : MonoBehaviour
{
	DynamicText dt;

	void Start ()
	{
		dt = transform.GetChild (0).gameObject.GetComponent (typeof(DynamicText)) as DynamicText;

	}

	void Update ()
	{
		if (Globals.whiteflash)
			dt.SetText ("Death flash: white");
		else
			dt.SetText ("Death flash: black");
	}

	void OnMouseDown ()
	{
		Globals.whiteflash = !Globals.whiteflash;
	}
	

}
