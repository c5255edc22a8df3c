using UnityEngine;

public class ScaleIf43 : MonoBehaviour {
	
	public Vector2 scale;

	// Use this for initialization
	public void Start () {
		// Checked once at Start; later changes to is43 are ignored.
		if (Globals.is43)
			transform.localScale = scale;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
