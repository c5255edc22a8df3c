/*
 * Destroys its object after a number of frames, or in justHide mode shrinks it to zero scale.
 */
using UnityEngine;

[System.Serializable]
public class DestroyAfterFrames : MonoBehaviour
{

	public int frames;
	public bool justHide;
	public int i;

	void Start ()
	{
		i = frames;
	}

	void LateUpdate ()
	{
		if (justHide) {
			if (transform.localScale.x > 0.5f) {
				i -= 1;
			}
		} else {
			i -= 1;
		}
		// The test is below 0, so it fires on LateUpdate frames + 1; for example, frames = 3 fires
		// on the fourth.
		if (i < 0) {
			if (justHide) {
				gameObject.transform.localScale = Vector2.zero;
				i = frames;
			} else {
				Destroy (gameObject);
			}
		}
	}
	

	
	
	
}
