/*
 * Stores this object's type in the shared Globals.typeselected when it is clicked, so other code
 * can read the chosen type.
 */
using UnityEngine;

[System.Serializable]
public class ClickToChangeType : MonoBehaviour
{
	public int type;
	public ClickToChangeType()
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
		Globals.typeselected = type;
	}

	public virtual void Main()
	{
	}
}
