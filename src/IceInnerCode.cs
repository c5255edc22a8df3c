using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class IceInnerCode : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (((coll.gameObject).tag == "explosion") && !(Vector2.Distance(((Vector2)(((UnityEngine.Component)(coll.gameObject.transform)).gameObject.transform.position)), ((Vector2)(((UnityEngine.Component)(((UnityEngine.Component)(this)).transform)).gameObject.transform.position))) >= 1)) {
			((Animator)(((UnityEngine.Component)(((UnityEngine.Component)(this)).transform)).gameObject.GetComponent(typeof(Animator)))).SetBool("shatter", true);
			((Collider2D)(((UnityEngine.Component)(((UnityEngine.Component)(this)).transform)).gameObject.GetComponent(typeof(Collider2D)))).enabled = false;
		}
	}
}
