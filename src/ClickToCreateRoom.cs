/*
 * Passes a click on this object to the linked ClickToChangeLevel through FakeMouseDown, so it acts
 * like that button.
 */
using UnityEngine;

[System.Serializable]
public class ClickToCreateRoom : MonoBehaviour
{
	public ClickToChangeLevel mover;

	public ClickToCreateRoom()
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
		mover.FakeMouseDown();
	}

	public virtual void Main()
	{
	}
}
