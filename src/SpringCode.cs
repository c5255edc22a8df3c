/*
 * Acts as a spring that launches the player or a bomb pressed against it by gravity. It sets the
 * body's vertical velocity and plays the spring animation and sound. It then ignores contacts
 * while turnback is above zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class SpringCode : MonoBehaviour
{
	/// <summary>
	/// A launch sets this to 2. Two Updates later it passes 1, which switches the animation off,
	/// and leaves 0, which allows contact again.
	/// </summary>
	public int turnback;

	// Use this for initialization
	public SpringCode()
	{
		turnback = -1;
	}

	public virtual void Start()
	{
	}
	// Update is called once per frame
	public virtual void Update()
	{
		if (turnback == 1) {
			((Animator)GetComponent(typeof(Animator))).SetBool("spring", false);
		}
		turnback--;
	}

	public virtual void OnCollisionEnter2D(Collision2D collision)
	{
		OnColl(collision);
	}

	public virtual void OnCollisionStay2D(Collision2D collision)
	{
		// Handling stay as well lets a body still resting on the spring be launched again once
		// turnback expires.
		OnColl(collision);
	}

	public virtual void OnColl(Collision2D collision)
	{
		if (turnback <= 0) {
			GameObject g = collision.collider.gameObject;
			if (g.layer == LayerMask.NameToLayer("guy")) {
				// The body must be above the spring under positive gravity, or below it under
				// negative gravity; && binds tighter than ||.
				if (g.transform.position.y > transform.position.y && Globals.gravity > 0 || g.transform.position.y < transform.position.y && Globals.gravity < 0) {
					// For example, Globals.gravity = 3, as StartCode sets, gives 15.3, and the
					// sign follows gravity.
					float vel = 5.1f * Globals.gravity;
					((Rigidbody2D)g.GetComponent(typeof(Rigidbody2D))).velocity = new Vector2 (((Rigidbody2D)g.GetComponent(typeof(Rigidbody2D))).velocity.x, vel);
					((Animator)GetComponent(typeof(Animator))).SetBool("spring", true);
					((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).spring.Play();
					turnback = 2;
				}
			}
			if (g.layer == LayerMask.NameToLayer("bombs")) {
				if (g.transform.position.y > transform.position.y && Globals.gravity > 0 || g.transform.position.y < transform.position.y && Globals.gravity < 0) {
					// Bombs get a weaker launch: 3.5 * 3 = 10.5 with gravity 3.
					float vel = 3.5f * Globals.gravity;
					((Rigidbody2D)g.GetComponent(typeof(Rigidbody2D))).velocity = new Vector2 (((Rigidbody2D)g.GetComponent(typeof(Rigidbody2D))).velocity.x, vel);
					((Animator)GetComponent(typeof(Animator))).SetBool("spring", true);
					((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).spring.Play();
					turnback = 2;
				}
			}
		}
	}
}
