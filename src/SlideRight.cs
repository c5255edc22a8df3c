/*
 * Once Slide is called, steps i toward 1 by 0.05 each frame and places the object horizontally
 * from the curve.
 */
using UnityEngine;
[System.Serializable]
public class SlideRight : MonoBehaviour
{
	public bool go;
	public float i;
	public AnimationCurve curve;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (go) {
			if (i < 1) {
				i +=  0.05f;
			}  else {
				i = 1;
			}
			// x = (curve(i) - 1) * 19.2, so a curve running from 0 to 1 moves the object from
			// -19.2 to 0.
			transform.position = new Vector3 ((-1 - -curve.Evaluate (i)) * 19.2f, transform.position.y, transform.position.z);
		}
	}
	public virtual void Slide()
	{
		go = true;
	}
}
