/*
 * Pulses this sprite's alpha while the linked EditableText listens, and shows it fully opaque
 * otherwise. Clicking while listening stops listening; clicking while idle sets
 * Globals.shutmessages and resumes listening two frames later.
 */
using System;    
using UnityEngine;

[Serializable]
public class TextSelectCode : MonoBehaviour
{
    public EditableText et;
	SpriteRenderer sr;
	float i;
	/// <summary>
	/// Frame countdown; it only hits 0 two Updates after OnMouseDown sets it to 2 (2 to 1 to 0),
	/// and it keeps going negative otherwise.
	/// </summary>
	int messagecloseturnback;
	public TextSelectCode()
    {
        messagecloseturnback = -1;
    }
	
	public virtual void  Start ()
	{
		sr = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer))));
	}
	
	public virtual void  Update ()
	{		
		if (Globals.testing) et.listen = false;
		
		if (et.listen) {
			// Alpha swings between 0.2 and 0.6.
			float opacity = 0.4f + 0.2f * Mathf.Sin(i);
			i += 0.1f;
			
			Color tempColor = sr.color;
			tempColor.a = opacity;
			sr.color = tempColor;
		} else {
			Color tempColor = sr.color;
			tempColor.a = 1;
			sr.color = tempColor;
		}
		
		
		--messagecloseturnback;
		if (messagecloseturnback == 0)
		{
			Globals.shutmessages = false;
			et.listen = true;
		}
		// Runs after the countdown check, so on the frame the flag is cleared listening stays on.
		if (Globals.shutmessages) et.listen = false;
	}
	
	public virtual void OnMouseDown()
	{
		if (!et.listen)
		{
			Globals.shutmessages = true;
			messagecloseturnback = 2;
		}
		else et.listen = false;
	}
	public void Main ()
    {
	}
}
