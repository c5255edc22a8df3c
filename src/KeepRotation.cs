using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeepRotation : MonoBehaviour {
	public float rotation;
	
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		float a;
		Vector3 ta = transform.eulerAngles;
		a = rotation;
		ta.z = a;
		transform.eulerAngles = ta;
	}
}
