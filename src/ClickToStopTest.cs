/*
 * Ends a test play of the level being edited, on a click or on Escape. Update fades the button
 * while the player is within 2 units of it. Stop parks the player off-screen and turns its script
 * and gravity off. It then brings the toolbox back and resets the test flags.
 */
using UnityEngine;

[System.Serializable]
public class ClickToStopTest : MonoBehaviour
{
	public GameObject guy;
	public GameObject toolbox;
	public GameObject stopbutton;
	public SpriteRenderer sr;

	public DynamicText text;

	void Start ()
	{

	}

	void Update ()
	{
		if (Vector2.Distance (transform.position, guy.transform.position) < 2) {
			// d runs from 0 to 1 inside the 2-unit radius. At d = 1 the alphas are 1/3 and 1,
			// which match the far branch, so the fade has no jump.
			float d = Vector2.Distance (transform.position, guy.transform.position) / 2;
			float a = d / 3;

			Color c = sr.color;

			c.a = a;

			sr.color = c;
			text.color.a = d;	
		} else {
			float a = 0.33f;

			Color c = sr.color;

			c.a = a;

			sr.color = c;
			text.color.a = 1;	
		}

		if (Input.GetKeyDown (KeyCode.Escape))
			Stop ();
	}

	void OnMouseDown ()
	{
		Stop ();
	}

	public void Stop ()
	{
		// Parking the player at (-100, -100) takes it out of the play area while the editor is
		// shown.
		guy.transform.position = new Vector2 (-100, -100);
		((GuyCode)guy.GetComponent (typeof(GuyCode))).enabled = false;
		((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).gravityScale = 0;
		Globals.testing = false;
		toolbox.SetActive (true);
		stopbutton.SetActive (false);
		Globals.reset = true;
		Globals.gravity = 3;
		Globals.finaltest = false;
	}
}
