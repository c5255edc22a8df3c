/*
 * On a tap, loads PlayerLevelsBlock when Globals.free is set, otherwise PlayerLevelMenu. A release
 * 0.2 world units or more away vertically from the press is ignored.
 */
using UnityEngine;

[System.Serializable]
public class ClickToPlayerLevels : MonoBehaviour
{
	private float starty;
	
	public virtual void  OnMouseDown (){
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}
	
	public virtual void  OnMouseUp (){
		if (!(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f)) if (Globals.free) Application.LoadLevel("PlayerLevelsBlock"); else Application.LoadLevel("PlayerLevelMenu");
	}
	
	public virtual void  Main (){
	}
}
