/*
 * Lets the user place the player with the mouse and then start a test play. A click arms dragging,
 * and while dragging the player follows the pointer with its collider off. The next mouse press
 * drops the player and starts play: it turns on the collider, the player script and gravity 3,
 * hides the toolbox and shows the stop button.
 */
using UnityEngine;

[System.Serializable]
public class ClickToTest : MonoBehaviour
{

	public bool dragging;
	public bool enabledragging;
	public GameObject guy;
	public GameObject toolbox;
	public GameObject stopbutton;

	void Start ()
	{

	}

	void Update ()
	{
		// Globals.reset is forced to true every frame, and the dragging branch below sets it back
		// to false while it is active.
		Globals.reset = true;
		if (dragging) {
			Vector2 mousePos;
			mousePos = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
			guy.transform.position = new Vector2 (mousePos.x, mousePos.y);
			guy.transform.localScale = new Vector2 (1, 1);
			((Collider2D)guy.GetComponent (typeof(Collider2D))).enabled = false;

			if (Input.GetMouseButtonDown (0)) {
				((Collider2D)guy.GetComponent (typeof(Collider2D))).enabled = true;
				dragging = false;
				((GuyCode)guy.GetComponent (typeof(GuyCode))).enabled = true;
				((GuyCode)guy.GetComponent (typeof(GuyCode))).jumping = true;
				((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).gravityScale = 3;
				((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity = Vector2.zero;
				Globals.testing = true;
				toolbox.SetActive (false);
				Globals.reset = false;
				stopbutton.SetActive (true);
		
			}
			Globals.testing = true;
			Globals.reset = false;

		}

		// Dragging is switched on only at the end of Update, so the click that armed it is not
		// also read as the drop click.
		if (enabledragging) {
			dragging = true;
			enabledragging = false;
		}
		

	}
	
	void OnMouseDown ()
	{
		
		enabledragging = true;
		Globals.typeselected = -1;
	}
	

	
	
	
}
