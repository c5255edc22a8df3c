/*
 * Clicking a username shows that user's levels: the list is sorted by username, filtered by this
 * child's text, scrolled back to the top, retitled, reloaded, and the back button is shown.
 */
using UnityEngine;
using System;
using TMPro;

[Serializable]
public class ClickForUserLevels : MonoBehaviour
{
	public float starty;
	public PopulateListCode list;
	
	public virtual void Start(){
		list = GameObject.Find("Main Camera").GetComponent<PopulateListCode>();
	}
	
	public virtual void Update(){
		  
	}
	
	public virtual void OnMouseDown(){
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}
	
	public virtual void OnMouseUp(){
		// Counts as a click only if the pointer moved less than 0.2 world units vertically between
		// press and release, so a drag does not open the list.
		if(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) < 0.2f){
			list.sorttype = "username";
            var s = transform.GetChild(0).GetComponent<TextMeshPro>().text;
			list.extras = s;
			list.offset = 0;
			( ((PlayerLevelsTitle)FindObjectOfType(typeof(PlayerLevelsTitle))).GetComponent<TextMeshPro>()).text = s + "'s levels";
			list.RL();
			( (SortBar)FindObjectOfType(typeof(SortBar)) ).ShowBackButton();
		}
	}
	
	public virtual void Main(){
	}
}
