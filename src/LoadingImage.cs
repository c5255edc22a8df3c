/*
 * Empty component with no start or per-frame behaviour.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadingImage : MonoBehaviour {

	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
	}
}
