/*
 * Declares a behaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyCodeBehaviour : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
