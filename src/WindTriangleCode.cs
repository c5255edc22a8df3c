/*
 * Animates a wind particle that rises inside its parent, respawning at the bottom with new x and
 * scale. Alpha fades with height and with alphascale, which follows Globals.fans. Particles are
 * hidden on LevelSelect and when three levels up the block is the original.
 */
using System;    
using UnityEngine;

[Serializable]
public class WindTriangleCode : MonoBehaviour
{
	SpriteRenderer sr;
	/// <summary>
	/// Moves 0.05 per frame toward 1 while Globals.fans is set and toward 0 otherwise, so fans fade
	/// over about 20 frames.
	/// </summary>
	float alphascale;
	
    public WindTriangleCode()
    {
        alphascale = 1;
    }
    
	public virtual void  Start ()
	{
		sr = ((SpriteRenderer)(GetComponent(typeof(SpriteRenderer))));
		
		Vector3 position = transform.localPosition;
		position.y = UnityEngine.Random.Range(0.25f, 2.5f);
		transform.localPosition = position;
		
		position = transform.localPosition;
		position.x = UnityEngine.Random.Range(-0.3f, 0.3f);
		transform.localPosition = position;
	}
	
	public virtual void  LateUpdate ()
	{
		if (Globals.fans) {
			if (alphascale < 1) alphascale += 0.05f;
		} else {
			if (alphascale > 0) alphascale -= 0.05f;
		}
		
		
		Vector3 position = transform.localPosition;
		// Rise speed scales with size, so smaller triangles drift up more slowly.
		position.y = transform.localPosition.y + 0.1f * transform.localScale.x;
		transform.localPosition = position;
		if (transform.localPosition.y > 2.5f) {
			
			position = transform.localPosition;
			position.y = 0.25f;
			transform.localPosition = position;
			position = transform.localPosition;
			position.x = UnityEngine.Random.Range(-0.3f, 0.3f);
			transform.localPosition = position;
			
			Vector3 scale = transform.localScale;
			// Random uniform scale between 0.5 and 1; the first cycle keeps the prefab's scale.
			scale.x = UnityEngine.Random.Range(0.5f, 1f);
			transform.localScale = scale;
			scale = transform.localScale;
			scale.y = transform.localScale.x;
			transform.localScale = scale;
		}
		
		Color tempColor = sr.color;
		// Opacity falls linearly from 0.45 at the bottom (0.25) to 0 at the top (2.5).
		tempColor.a = (2.5f - transform.localPosition.y) / 5 * alphascale;
		sr.color = tempColor;
		
		// XLLevelSelect skips the hiding entirely, and LevelSelect is checked first, so the parent
		// lookup never runs there.
		if (Application.loadedLevelName != "XLLevelSelect") if (Application.loadedLevelName == "LevelSelect" || ((BlockCode)(transform.parent.parent.parent.GetComponent(typeof(BlockCode)))).original) {
			tempColor = sr.color;
			tempColor.a = 0;
			sr.color = tempColor;
		}
	}
	public void  Main ()
	{
	}
}
