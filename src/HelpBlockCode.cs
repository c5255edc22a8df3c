/*
 * Fades a tooltip panel in while rolled is set and out otherwise, sizing the background to the
 * roll text's line count. rolled is cleared each LateUpdate, so it must be set again every frame
 * to keep the panel shown.
 */
using UnityEngine;
using System;

[Serializable]
public class HelpBlockCode : MonoBehaviour
{
	public string basetext = "select an object below and click to place\nit, or drag to place areas of objects\n\ndrag an already placed object to move it";
	
	public string rolltext;
	
	public DynamicText dt;
	
	public int basetextlines = 4;
	
	public int rolltextlines;
	
	public bool rolled;
	
	public GameObject bg;
	
	float a;
	
	bool oldrolled;

	// Use this for initialization
	public void Start ()
	{
 
		dt = (DynamicText)transform.GetChild(0).GetChild(1).gameObject.GetComponent(typeof(DynamicText));

	}

	// Update is called once per frame
	public void LateUpdate ()
	{
		if (rolled)
		{
			rolled = false;
			dt.SetText(rolltext);
			
			// Height grows with the line count, e.g. 3 lines gives 0.66 + 4.56 = 5.22.
			float height = 0.66f + 1.52f * rolltextlines;
			bg.transform.localScale = new Vector3(bg.transform.localScale.x, height, bg.transform.localScale.z);
			
			// Alpha moves 0.2 per frame, so a full fade takes five frames. Background opacity tops
			// out at 0.66.
			if (this.a < 1) this.a += 0.2f;
		}
		else
		{
			if (this.a > 0) this.a -= 0.2f;
		}
		
		this.a = this.a > 1 ? 1 : this.a < 0 ? 0 : this.a;
		
		float l = this.a * 0.66f;
		
		Color temp = ((SpriteRenderer)bg.GetComponent(typeof(SpriteRenderer))).color;
		temp.a = l;
		((SpriteRenderer)bg.GetComponent(typeof(SpriteRenderer))).color = temp;
		dt.color.a = this.a;
		
		// Touch screens and a disabled tooltip setting hide both the background and the text after
		// the fade is computed.
		if (Globals.touchscreen || !Globals.tooltip)
		{
			Color c = ((SpriteRenderer)bg.GetComponent(typeof(SpriteRenderer))).color;
			c.a = 0;
			((SpriteRenderer)bg.GetComponent(typeof(SpriteRenderer))).color = c;
			
			dt.color.a = 0;
		}
	}
}
