using System;    
using UnityEngine;

[Serializable]
public class TextSelectCode : MonoBehaviour
{
    public EditableText et;
	SpriteRenderer sr;
	float i;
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
			float tempRefparam = 0.400000006f + 0.200000003f * Mathf.Sin(i);
			i += 0.1f;
			float opacity = tempRefparam;
			
			float tempRefparam2 = opacity;
			Color tempRefparam3 = sr.color;
			tempRefparam3.a = tempRefparam2;
			Color tempRefparam4 = tempRefparam3;
			sr.color = tempRefparam4;
		} else {
			int tempRefparam5 = 1;
			Color tempRefparam6 = sr.color;
			tempRefparam6.a = tempRefparam5;
			Color tempRefparam7 = tempRefparam6;
			sr.color = tempRefparam7;
		}
		
		
		--messagecloseturnback;
		if (messagecloseturnback == 0)
		{
			Globals.shutmessages = false;
			et.listen = true;
		}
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
