using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyCode : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
