/*
 * On a tap, pages the list held by PopulateListCode on the "Main Camera" object by adding offset
 * to its offset and calling RL.
 */
using UnityEngine;

[System.Serializable]
public class ClickToPage : MonoBehaviour
{
	public int offset;
	private float starty;
	private PopulateListCode list;
	
	public virtual void  Start (){
		list = (PopulateListCode)GameObject.Find("Main Camera").GetComponent(typeof(PopulateListCode));
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnMouseDown (){
		starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
	}
	
	public virtual void  OnMouseUp (){
		// A release 0.2 world units or more away vertically from the press counts as a drag and is
		// ignored.
		if (!(Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f)) {
			list.offset += offset;
			list.RL();
		}
	}
	
	
	public virtual void  Main (){
	}
}
