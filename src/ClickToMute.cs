/*
 * Clicking this object silences all audio by setting the global listener volume to zero.
 */
using UnityEngine;

[System.Serializable]
public class ClickToMute : MonoBehaviour
{
	public ClickToMute()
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
		AudioListener.volume = 0;
	}

	public virtual void Main()
	{
	}
}
