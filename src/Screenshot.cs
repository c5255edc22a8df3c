using UnityEngine;
using System.Collections;

public class Screenshot : MonoBehaviour {
	
	Vector2 c;
	
	public bool formenu;

	int i;

	public GameObject helpblock;

	public Sprite s;

	public int wait43;
	
	public Screenshot()
	{
		wait43 = 3;
	}
	
	// Use this for initialization
	public void Start () {
	
	}

	/// <summary>
	/// Hides the help block in the level editor so it is not captured, then shows it again after
	/// the capture.
	/// </summary>
	public IEnumerator ScreenShot (Vector2 change)
	{
		if (Application.loadedLevelName == "LevelEditor")
			helpblock.SetActive(false);
		
		// We should only read the screen buffer after rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		// Read screen contents into the texture
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		if (s) Destroy(s.texture); // the last screenshot's texture; this one is shown now
		s = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f));
		GetComponent<SpriteRenderer>().sprite = s;
		
		float temp;
		// A sprite at 100 pixels per unit that is 1080 px high spans 10.8 units, the view height
		// at orthographicSize 5.4, so the scale is 1. At a 540 px screen height the scale is 2.
		temp = 1080f / Screen.height * (Camera.main.orthographicSize / 5.4f);
		Vector3 scale = transform.localScale;
		scale.x = temp;
		transform.localScale = scale;
		// y copies x so the screenshot keeps the screen's aspect.
		temp = transform.localScale.x;
		scale = transform.localScale;
		scale.y = temp;
		transform.localScale = scale;
		c = change;
		i = 8;
		if (Application.loadedLevelName == "LevelEditor")
			helpblock.SetActive(true);
	}
	
	// Update is called once per frame
	public void Update () {
		// In menu mode the shot is cleared after 8 frames. Otherwise it waits 3 frames, fades 0.1
		// of alpha per frame, then clears and resets alpha to 1 for the next shot.
		if (GetComponent<SpriteRenderer>().sprite)
			if (formenu) {
				i--;
				if (i == 0) {
					GetComponent<SpriteRenderer>().sprite = null;
				}
			} else if (wait43 > 0) {
				wait43--;
			} else {
				Color tempColor = GetComponent<SpriteRenderer>().color;
				tempColor.a -= 0.1f;
				GetComponent<SpriteRenderer>().color = tempColor;
				if (!(GetComponent<SpriteRenderer>().color.a > 0)) {
					GetComponent<SpriteRenderer>().sprite = null;
					c = Vector2.zero;
					tempColor = GetComponent<SpriteRenderer>().color;
					tempColor.a = 1;
					GetComponent<SpriteRenderer>().color = tempColor;
				}
			}
		else
			wait43 = 3;
	}
	
	public void OnMouseDown () {
	}
}
