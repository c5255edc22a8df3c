/*
 * Starts the final test run before a level is submitted, as a frame-timed sequence. A click sets a
 * counter to 10 and asks the right-hand level button to change level. Update checks the counter
 * and then decrements it on every frame.
 */
using UnityEngine;

[System.Serializable]
public class ClickToSubmitTest : MonoBehaviour
{
	public ClickToCentre entrancebutton;
	public int i = -1;
	public GuyCode guy;
	public GameObject toolbox;
	public GameObject stopbutton;
	public bool clearing;
	string post;

	void Start ()
	{
		print ("START: " + Globals.userlevels [Globals.currentuserlevel]);
	}

	void Update ()
	{
		// This runs on the sixth Update after the click. It saves the current level string and
		// rebuilds the world code from it, then triggers a second level change.
		if (i == 5 && clearing) {
			clearing = false;
			print ("POST: " + Globals.userlevels [Globals.currentuserlevel]);
			post = Globals.userlevels [Globals.currentuserlevel];
			Globals.worldcode = Globals.userlevels [Globals.currentuserlevel].Split ("|" [0]);
			StartCoroutine (((ClickToChangeLevel)GameObject.Find ("rightbutton").GetComponent (typeof(ClickToChangeLevel))).ChangeLevel (Vector2.zero));
		}
		// This runs on the eleventh Update after the click. It writes the saved string back and
		// then starts play. The player spawns at the "Start" object if one exists and otherwise
		// keeps its position.
		if (i == 0) {
			Globals.userlevels [Globals.currentuserlevel] = post;
			toolbox.SetActive (false);
			if (GameObject.Find ("Start")) {
				Vector3 a = GameObject.Find ("Start").transform.position;
				guy.transform.position = a;
			}
			guy.transform.localScale = new Vector2 (1, 1);
			Globals.testing = true;
			((Collider2D)guy.gameObject.GetComponent (typeof(Collider2D))).enabled = true;
			guy.jumping = true;
			((Rigidbody2D)guy.gameObject.GetComponent (typeof(Rigidbody2D))).gravityScale = 3;
			((Rigidbody2D)guy.gameObject.GetComponent (typeof(Rigidbody2D))).velocity = Vector2.zero;
			Globals.reset = false;
			stopbutton.SetActive (true);
			guy.enabled = true;
			Globals.finaltest = true;
			// Hides the parent dialog, which also stops this Update from running.
			transform.parent.gameObject.SetActive (false);
		}

		i--;
	}

	void OnMouseDown ()
	{
		i = 10;
		Globals.typeselected = -1;
		print ("PRE: " + Globals.userlevels [Globals.currentuserlevel]);
		StartCoroutine (((ClickToChangeLevel)GameObject.Find ("rightbutton").GetComponent (typeof(ClickToChangeLevel))).ChangeLevel (Vector2.zero));
		clearing = true;
	}
	

}
