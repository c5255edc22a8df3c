using UnityEngine;

public class Selector : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		Vector3 position = transform.position;
		// Snaps to a 0.32 grid, e.g. x 0.5 gives round(1.5625)=2, so 0.64.
		position.x = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).x / 0.32f) * 0.32f;
		transform.position = position;
		position = transform.position;
		position.y = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).y / 0.32f) * 0.32f;
		transform.position = position;
	}
}
