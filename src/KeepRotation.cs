/*
 * After each frame's updates, forces the z Euler angle to the rotation field, keeping x and y.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepRotation : MonoBehaviour {
	public float rotation;
	
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		Vector3 ta = transform.eulerAngles;
		ta.z = rotation;
		transform.eulerAngles = ta;
	}
}
