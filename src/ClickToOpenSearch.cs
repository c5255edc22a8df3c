/*
 * Slides the sort buttons away and the search box in when clicked, and reverses this on the next
 * click. i moves between 0 and 1 in 0.05 steps per frame, about 20 frames. The curve value at i
 * sets the sorters' x, the text box's x and the text box's x scale.
 */
using UnityEngine;

[System.Serializable]
public class ClickToOpenSearch : MonoBehaviour
{
	public bool open;
	public AnimationCurve curve;
	public float i;
	public GameObject sorters;
	public GameObject textbox;
	public GameObject text;
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		// For example, at a curve value of 1 the sorters sit at x 0.8183752 - 17.5 ≈ -16.68 and
		// the box at x 2.75 with an x scale of 30.
		if (open && i < 1){
			i+=0.05f;
			var x = 0.8183752f-17.5f*curve.Evaluate(i);
			var v = sorters.transform.position;
			v.x = x;
			sorters.transform.position = v;
			x = 7.55f-4.8f*curve.Evaluate(i);
			v = textbox.transform.position;
			v.x = x;
			textbox.transform.position = v;
			x = 30*curve.Evaluate(i);
			v = textbox.transform.localScale;
			v.x = x;
			textbox.transform.localScale = v;	
		}
		
		if (!open && i > 0){
			i-=0.05f;
			var x = 0.8183752f-17.5f*curve.Evaluate(i);
			var v = sorters.transform.position;
			v.x = x;
			sorters.transform.position = v;
			x = 7.55f-4.8f*curve.Evaluate(i);
			v = textbox.transform.position;
			v.x = x;
			textbox.transform.position = v;
			x = 30*curve.Evaluate(i);
			v = textbox.transform.localScale;
			v.x = x;
			textbox.transform.localScale = v;	
		}
	}
	
	public virtual void  OnMouseDown (){
		if (!open) {
			open = true;
			// Resetting i makes a half-finished closing animation jump to the start.
			i = 0;	
			text.SetActive(true);
		} else {
			open = false;
			i = 1;
        	text.SetActive(false);
		}
	}
	
	
	public virtual void  Main (){
	}
}
