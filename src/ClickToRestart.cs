/*
 * Restart button whose sprite and label fade in as the guy moves away from it. d is the distance
 * halved and capped at 2, and the sprite alpha is d/6. A click calls guy.Restart and starts
 * rtimer, holding the button fills the bar and calls HardRestart, and releasing the mouse clears
 * the timer.
 */
using UnityEngine;

[System.Serializable]
public class ClickToRestart : MonoBehaviour
{
	public GuyCode guy;
	public SpriteRenderer sr;
	private DynamicText text;
	private float rtimer;
	public GameObject bar;
	
	public virtual void  Start (){
		text = (DynamicText)transform.GetChild(0).GetComponent(typeof(DynamicText));
	}
	
	public virtual void  Update (){
		var d = Mathf.Min(Vector2.Distance(transform.position,guy.transform.position)/2,2);
		var a = d/6;
		var c = sr.color;
		c.a = a;
		sr.color = c;
		text.color.a = d;
		if (Input.GetMouseButtonUp(0)) {
			rtimer = 0;
			var x = rtimer/100;
			var v = bar.transform.localScale;
			v.x = x;
			bar.transform.localScale = v;
		}
		if (rtimer > 0) {
			// rtimer grows by 120 per second, so from 1 it passes 100 after about 0.8 seconds.
			rtimer += 2*Time.deltaTime*60;
			
			var u = rtimer/100;
			var t = bar.transform.localScale;
			t.x = u;
			bar.transform.localScale = t;
		}
		if (rtimer > 100) {
			guy.HardRestart();
			rtimer = 0;
			var w = rtimer/100;
			var y = bar.transform.localScale;
			y.x = w;
			bar.transform.localScale = y;
		}
	}
	
	public virtual void  OnMouseDown (){
		rtimer += 1;
		guy.Restart();
	}
	
	public virtual void  Main (){
	}
}
