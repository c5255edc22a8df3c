/*
 * Enum with two values, left and right.
 */
using System;    
using UnityEngine;

[Serializable]
public enum sides
{
	left,
	right
}
