using System;    
using UnityEngine;

[Serializable]
public class WindTriangleCode : MonoBehaviour
{
	SpriteRenderer sr;
	float alphascale;
	
    public WindTriangleCode()
    {
        alphascale = 1;
    }
    
	public virtual void  Start ()
	{
		sr = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer))));
		
		float tempRefparam = UnityEngine.Random.Range(0.25f, 2.5f);
		Vector3 tempRefparam2 = transform.localPosition;
		tempRefparam2.y = tempRefparam;
		Vector3 tempRefparam3 = tempRefparam2;
		transform.localPosition = tempRefparam3;
		
		float tempRefparam4 = UnityEngine.Random.Range(-0.3f, 0.3f);
		Vector3 tempRefparam5 = transform.localPosition;
		tempRefparam5.x = tempRefparam4;
		Vector3 tempRefparam6 = tempRefparam5;
		transform.localPosition = tempRefparam6;
	}
	
	public virtual void  LateUpdate ()
	{
		if (Globals.fans) {
			if (alphascale < 1) alphascale += 0.05f;
		} else {
			if (alphascale > 0) alphascale -= 0.05f;
		}
		
		
		float tempRefparam = transform.localPosition.y + 0.1f * transform.localScale.x;
		Vector3 tempRefparam2 = transform.localPosition;
		tempRefparam2.y = tempRefparam;
		Vector3 tempRefparam3 = tempRefparam2;
		transform.localPosition = tempRefparam3;
		if (transform.localPosition.y > 2.5f) {
			
			float tempRefparam4 = 0.25f;
			Vector3 tempRefparam5 = transform.localPosition;
			tempRefparam5.y = tempRefparam4;
			Vector3 tempRefparam6 = tempRefparam5;
			transform.localPosition = tempRefparam6;
			float tempRefparam7 = UnityEngine.Random.Range(-0.3f, 0.3f);
			Vector3 tempRefparam8 = transform.localPosition;
			tempRefparam8.x = tempRefparam7;
			Vector3 tempRefparam9 = tempRefparam8;
			transform.localPosition = tempRefparam9;
			
			float tempRefparam10 = UnityEngine.Random.Range(0.5f, 1f);
			Vector3 tempRefparam11 = transform.localScale;
			tempRefparam11.x = tempRefparam10;
			Vector3 tempRefparam12 = tempRefparam11;
			transform.localScale = tempRefparam12;
			float tempRefparam13 = transform.localScale.x;
			Vector3 tempRefparam14 = transform.localScale;
			tempRefparam14.y = tempRefparam13;
			Vector3 tempRefparam15 = tempRefparam14;
			transform.localScale = tempRefparam15;
		}
		
		float tempRefparam16 = (2.5f - transform.localPosition.y) / 5 * alphascale;
		Color tempRefparam17 = sr.color;
		tempRefparam17.a = tempRefparam16;
		Color tempRefparam18 = tempRefparam17;
		sr.color = tempRefparam18;
		
		if (Application.loadedLevelName != "XLLevelSelect") if (Application.loadedLevelName == "LevelSelect" || ((BlockCode)(((Transform)transform.parent.parent.parent).GetComponent(typeof(BlockCode)))).original) {
			int tempRefparam19 = 0;
			Color tempRefparam20 = sr.color;
			tempRefparam20.a = tempRefparam19;
			Color tempRefparam21 = tempRefparam20;
			sr.color = tempRefparam21;
		}
	}
	public void  Main ()
	{
	}
}
