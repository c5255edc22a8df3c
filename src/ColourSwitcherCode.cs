/*
 * Runs a hue slider that recolours the background. While the mouse is held after a press on the
 * bar, the pointer's x offset across the 2.56-unit bar sets the hue, with fixed saturation s and
 * brightness b. Every frame, the knob is placed from the background's actual hue, clamped to the
 * bar's ends.
 */
using UnityEngine;

[System.Serializable]
public class ColourSwitcherCode : MonoBehaviour
{
	public SpriteRenderer bg;
	public float s = 0.12f;
	public float b = 0.66f;
	bool listening;
	public GameObject slider;
	public SpriteRenderer sliderinside;

	void Start ()
	{

	}

	void Update ()
	{
		if (!Input.GetMouseButton (0))
			listening = false;
		if (listening) {

			// Example: a pointer 1.28 units right of the bar's origin gives t = 0.5. Values below
			// 0 become 0, and values above 0.99 become 0.99.
			float t = (new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y).x - transform.position.x) / 2.56f;
			t = t >= 0 ? t <= 0.99f ? t : 0.99f : 0;

			bg.color = ColorChange.HSVToRGB (t, s, b);
		}


		Vector3 hh = new Vector3 ();
		// The hue is read back from the colour itself, so the knob also follows colour changes
		// made outside this script.
		Color.RGBToHSV (bg.color, out hh.x , out hh.y , out hh.z);

		sliderinside.color = bg.color;

		slider.transform.position = new Vector3 (transform.position.x + (hh.x * 2.56f), slider.transform.position.y, slider.transform.position.z);

		if (slider.transform.position.x < transform.position.x)
			slider.transform.position = new Vector3 (transform.position.x, slider.transform.position.y, slider.transform.position.z);
		
		if (slider.transform.position.x > transform.position.x + 2.56f)
			slider.transform.position = new Vector3 (transform.position.x + 2.56f, slider.transform.position.y, slider.transform.position.z);

	}

	void OnMouseDown ()
	{
		listening = true;
	}
	

	
	
	
}
