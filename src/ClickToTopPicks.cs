/*
 * A click sets the list's minimum rating to 4, reloads the list, marks the request as coming from
 * the menu, and stores "4" as the filter.
 */
using UnityEngine;

[System.Serializable]
public class ClickToTopPicks : MonoBehaviour
{

	public PopulateListCode list;

	void Start ()
	{
	

	}

	void Update ()
	{
		
	}

	void OnMouseDown ()
	{
		list.minrating = 4;
		list.RL ();
		Globals.frommenu = true;
		Globals.plminrating = "4";
	}
	

	
	
	
}
