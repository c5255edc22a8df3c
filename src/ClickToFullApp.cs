/*
 * Clicking this object opens the full app's store page through a market link.
 */
using UnityEngine;

[System.Serializable]
public class ClickToFullApp : MonoBehaviour
{
	public ClickToFullApp()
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
		Application.OpenURL("market://details?id=co.zennenex.jumphobia");
	}

	public virtual void Main()
	{
	}
}
