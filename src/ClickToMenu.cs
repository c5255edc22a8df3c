/*
 * Menu button that fades in as the player character moves away from it and opens the transition
 * object when clicked.
 */
using UnityEngine;

[System.Serializable]
public class ClickToMenu : MonoBehaviour
{
	public GuyCode guy;

	public SpriteRenderer sr;

	private DynamicText text;

	public GameObject transition;

	public virtual void Start()
	{
		text = (DynamicText)transform.GetChild(0).GetComponent(typeof(DynamicText));
	}

	public virtual void Update()
	{
		// Half the distance to the player, capped at 2. At 2 units away dist is 1, which gives a
		// sprite alpha of 1/6, so the sprite never goes above one third opacity.
		float dist = Mathf.Min(Vector2.Distance((Vector2)transform.position, (Vector2)guy.transform.position) / 2, 2);
		float newAlpha = dist / 6;
		Color tmp;
		tmp = sr.color;
		tmp.a = newAlpha;
		sr.color = tmp;
		text.color.a = dist;
	}

	public virtual void OnMouseDown()
	{
		Transition();
	}

	public virtual void Transition()
	{
		transition.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
