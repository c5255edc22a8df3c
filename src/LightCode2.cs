/*
 * Declares a component whose Start and Update are empty, so it has no effect at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LightCode2 : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
