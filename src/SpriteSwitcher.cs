/*
 * Cycles the sprite renderer through sprites, advancing one entry every delay + 1 frames and
 * wrapping to the first after the last.
 */
using UnityEngine;
using TMPro;
[System.Serializable]
public class SpriteSwitcher : MonoBehaviour
{
	public int delay;
	private int i;
	/// <summary>
	/// Starts at 0 while the renderer keeps its initial sprite, so the first switch shows index 1.
	/// </summary>
	private int currentsprite;
	public Sprite[] sprites;

	public SpriteSwitcher () {
		delay = 50;
	}

	public virtual void Start()
	{
		i = delay;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		i--;
		if (i < 0) {
			i = delay;
			currentsprite++;
			if (currentsprite >= sprites.Length) {
				currentsprite = 0;
			}
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = sprites [currentsprite];
		}
	}
}
