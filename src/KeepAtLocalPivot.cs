/*
 * Pins this object to its parent's origin on x and y after each frame's updates, leaving local z
 * alone.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepAtLocalPivot : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		Vector3 px = transform.localPosition;
		px.x = 0;
		transform.localPosition = px;
		Vector3 py = transform.localPosition;
		py.y = 0;
		transform.localPosition = py;
	}
}
