/*
 * Clicking this object loads the LevelSelect scene at once, with no transition.
 */
using UnityEngine;

[System.Serializable]
public class ClickToContinue : MonoBehaviour
{
	public ClickToContinue()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		Application.LoadLevel("LevelSelect");
	}

	public virtual void Main()
	{
	}
}
