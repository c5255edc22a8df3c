/*
 * Clicking this object opens a fixed help video link in an external app.
 */
using UnityEngine;

[System.Serializable]
public class ClickToHelp : MonoBehaviour
{
	public ClickToHelp()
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
		Application.OpenURL("youtube://www.youtube.com/watch?v=mc1-EhKf9jc");
	}

	public virtual void Main()
	{
	}
}
