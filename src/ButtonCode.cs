/*
 * Declares an empty component whose only member is a no-op Main method.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonCode : MonoBehaviour
{
	public virtual void Main(){
	}
}
