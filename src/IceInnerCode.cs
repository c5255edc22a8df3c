/*
 * Shatters this ice piece when an object tagged "explosion" enters its trigger less than 1 unit
 * away. It sets the shatter flag and disables the collider, which IceCode later reverses.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class IceInnerCode : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (((coll.gameObject).tag == "explosion") && !(Vector2.Distance(((Vector2)(coll.gameObject.transform.position)), ((Vector2)(this.transform.position))) >= 1)) {
			((Animator)(this.gameObject.GetComponent(typeof(Animator)))).SetBool("shatter", true);
			((Collider2D)(this.gameObject.GetComponent(typeof(Collider2D)))).enabled = false;
		}
	}
}
