/*
 * When clicked, checks the room next to the current one in the direction set by the sibling
 * ClickToChangeLevel's change. Targets outside 6–14 on either axis are refused with a message. An
 * existing room is entered through FakeMouseDown, and an empty one opens dialog d and hands m to
 * c.mover.
 */
using UnityEngine;

[System.Serializable]
public class ClickToShowCreateRoomDialog : MonoBehaviour
{
	public ClickToCreateRoom c;
	public GameObject d;
    public DynamicText message;
    public GameObject messagedialog;
	
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnMouseDown (){
		ClickToChangeLevel m = (ClickToChangeLevel)GetComponent(typeof(ClickToChangeLevel));
		Vector2 l = Globals.currentlevel+m.change;
		
		if (l.x > 14 || l.x < 6 ||l.y > 14 || l.y < 6){
			messagedialog.SetActive(true);
			message.SetText("out of bounds\nyou cannot create a room there");
		} else {	
		// Room codes are indexed as x + y*10, so a target of (7, 8) reads index 87.
		string r = "" + Globals.worldcode[(int)(Globals.currentlevel.x+m.change.x+(Globals.currentlevel.y+m.change.y)*10)];
		if (r.Length > 0)  m.FakeMouseDown(); else {
			d.SetActive(true);
			c.mover = m;
		}
		}
	}
	
	
	public virtual void  Main (){
	}
}
