/*
 * Acts as a palette button in an editor. Releasing the left mouse button within 0.5 units of it
 * selects its block type in the shared Globals.typeselected, or clears the selection if this type
 * was already selected when the press began. While its type is selected, its parent's sprite is
 * tinted yellow.
 */
using UnityEngine;
[System.Serializable]
public class SingletonEditorBlockCode : MonoBehaviour
{
	public int type;
	private SpriteRenderer sr;
	private int oldtype;
	private SpriteRenderer bgsr;
	// Use this for initialization
	public virtual void Start()
	{
		sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		bgsr = (SpriteRenderer)transform.parent.GetComponent(typeof(SpriteRenderer));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		Vector2 mouse = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
		if (Input.GetMouseButtonUp (0) && (Vector2.Distance (mouse, transform.position) < 0.5f)) {
			// oldtype is the selection recorded in OnMouseDown before it was cleared, so clicking
			// the already selected button toggles it off.
			if(type == oldtype) {
				Globals.typeselected = -1;
			} else {
				Globals.typeselected = type;
			}
		}

		if (type == Globals.typeselected) {
			bgsr.color = new Color32 (255, 255, 138, 255);
		} else {
			bgsr.color = Color.white;
		}
	}

	public virtual void OnMouseDown()
	{
		oldtype = Globals.typeselected;
		Globals.typeselected = -1;
		((AudioSource)GameObject.Find("MenuButtonSFX").GetComponent(typeof(AudioSource))).Play();
	}
}
