/*
 * Acts as a hazard trigger: contact with the player's layer raises Globals.reset, and bombs that
 * touch it explode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class SpikeCode : MonoBehaviour
{
	/// <summary>
	/// Contact sets this to 1, the next Update lowers it to 0, and the one after that clears
	/// Globals.reset.
	/// </summary>
	private int turnback;

	// Use this for initialization
	public SpikeCode()
	{
		turnback = -1;
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (turnback == 0)
		{
			if (Globals.reset)
			{
				Globals.reset = false;
			}
		}
		turnback--;
	}
	public virtual void OnTriggerEnter2D(Collider2D collision)
	{
		Col(collision);
	}
	public virtual void Col(Collider2D collision)
	{
		if (collision.gameObject.layer == LayerMask.NameToLayer("guy")) {
			Globals.reset = true;
			turnback = 1;
		}
		if (collision.gameObject.tag == "bomb") {
			((BombCode)collision.gameObject.GetComponent(typeof(BombCode))).Explode();
		}
	}
}
