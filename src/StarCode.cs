/*
 * Acts as one star in a rating or difficulty picker. Clicking it stores starValue in the matching
 * shared value. Each frame it shows onsprite while that value is at least starValue, so stars up
 * to the clicked one light up.
 */
using UnityEngine;
[System.Serializable]
public class StarCode : MonoBehaviour
{
	public int starValue;
	public bool difficulty;
	public Sprite onsprite;
	public Sprite offsprite;
	private SpriteRenderer sr;
	// Use this for initialization
	public virtual void Start()
	{
		// Each star clears both shared values on start, so the picker opens empty.
		Globals.playerleveldifficulty = 0;
		Globals.playerlevelrating = 0;
		sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (difficulty) {
			if (Globals.playerleveldifficulty >= starValue) {
				sr.sprite = onsprite;
			} else {
				sr.sprite = offsprite;
			}
		} else {
			if (Globals.playerlevelrating >= starValue) {
				sr.sprite = onsprite;
			} else {
				sr.sprite = offsprite;
			}
		}
	}

	public virtual void OnMouseDown()
	{
		if (difficulty) {
			Globals.playerleveldifficulty = starValue;
		} else {
			Globals.playerlevelrating = starValue;
		}
	}
}
