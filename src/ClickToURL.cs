/*
 * Opens URL on release only when the pointer has moved less than 0.2 world units vertically since
 * the press. A press that turns into a vertical drag does not open the link.
 */
using UnityEngine;

[System.Serializable]
public class ClickToURL : MonoBehaviour
{
	public string URL;
	float starty;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		starty = Camera.main.ScreenToWorldPoint (Input.mousePosition).y;
	}

	void OnMouseUp ()
	{
		if ((Mathf.Abs (starty - (Camera.main.ScreenToWorldPoint (Input.mousePosition).y)) < 0.2f))
			Application.OpenURL (URL);
	}

}
