/*
 * On click, clears the selected piece type and shows or hides whatToShow. With dontDeselectPiece
 * set, the previous selection is saved and restored two Update calls later, when whatToShow is
 * also hidden.
 */
using UnityEngine;

[System.Serializable]
public class ClickToShow : MonoBehaviour
{
	public GameObject whatToShow;
	public bool hide;
	public bool dontDeselectPiece;
	
	private int turnback = -1;
	private int prevpiece;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		// turnback is decremented every frame, so it equals 0 only once after each arming and then
		// keeps falling.
		turnback--;
		if (turnback == 0){
			Globals.typeselected = prevpiece;
			whatToShow.SetActive(false);	
		}
	}
	
	public virtual void  OnMouseDown (){
		if (dontDeselectPiece) {
			prevpiece = Globals.typeselected;
			turnback = 2;
		}
		Globals.typeselected = -1;
		if (hide) {
			
			if (!dontDeselectPiece)
				whatToShow.SetActive(false);	
		}	else whatToShow.SetActive(true);
	}
	
	public virtual void  Main (){
	}
}
