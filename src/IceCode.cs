/*
 * Restores a breakable ice block whose inner object shatters on its own. On a global reset (unless
 * dontreset is set) and on any level change, it clears the inner Animator's shatter flag and,
 * during play or testing, re-enables the inner collider.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class IceCode : MonoBehaviour {
	public GameObject inner;
	public bool dontreset;
	public GuyCode guy;
	
	/// <summary>
	/// Starts at (100, 100) so the first Update normally counts as a level change and restores the
	/// block.
	/// </summary>
	Vector2 currentlevel = new Vector2(100, 100);
	
	public virtual void Start () {
		this.guy = ((GuyCode)(GameObject.Find("Guy").GetComponent(typeof(GuyCode))));
	}
	
	public virtual void Update () {
		if ((Globals.reset && !this.dontreset)) {
			((Animator)(this.inner.GetComponent(typeof(Animator)))).SetBool("shatter", false);
			if ((Globals.playing || Globals.testing)) {
				((Collider2D)(this.inner.GetComponent(typeof(Collider2D)))).enabled = true;
			}
		}
		if ((this.currentlevel != Globals.currentlevel)) {
			this.dontreset = false;
			((Animator)(this.inner.GetComponent(typeof(Animator)))).SetBool("shatter", false);
			if ((Globals.playing || Globals.testing)) {
				((Collider2D)(this.inner.GetComponent(typeof(Collider2D)))).enabled = true;
			}
			this.currentlevel = Globals.currentlevel;
		}
		// A shattered piece (collider off) seen while Globals.saveblocks is set stays broken
		// through later resets.
		if (((!((Collider2D)(this.inner.GetComponent(typeof(Collider2D)))).enabled && Globals.saveblocks))) {
			this.dontreset = true;
		}
		bool a = ((Vector2.Distance(((Vector2)(this.guy.transform.position)), guy.roomentrance) < 0.1f));
		if (Globals.reset) {
			// A reset clears dontreset when the guy is within 0.1 units of his room entrance, or
			// whenever play and testing are both off, so the block can be restored again.
			if ((a || !Globals.testing && !Globals.playing)) {
				this.dontreset = false;
			}
		}
	}
}
