/*
 * After Spin is called, turns the object once about its local y axis over time frames, eased by
 * realbounceout.
 */
using UnityEngine;
using TMPro;
[System.Serializable]
public class SpinAround : MonoBehaviour
{
	public float time;
	private int i;

	public SpinAround() {
		time = 50;
	}

	// Use this for initialization
	public virtual void Start()
	{
		// Starting at time keeps the object still until Spin sets i to 0.
		i = (int)time;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (i < time) {
			i++;
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, 360 * realbounceout((float)i / time), transform.localEulerAngles.z);
		}
	}
	public virtual float realbounceout(float x)
	{
		float c1 = 1.5707964f;
		// The result is 0 at x = 0, because the numerator is the negated denominator there, and 1
		// at x = 1, because both powers vanish.
		return ((Mathf.Pow (c1 * x - c1, 3) + Mathf.Pow(c1 * x - c1, 2)) / (Mathf.Pow (c1, 3) - Mathf.Pow (c1, 2))) + 1;
	}
	public virtual void Spin()
	{
		i = 0;
	}
}
