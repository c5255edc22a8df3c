/*
 * Copies another sprite's alpha onto this object's sprite every frame, leaving the colour channels
 * unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class MatchAlpha : MonoBehaviour {

	public SpriteRenderer alphaToMatch;
	SpriteRenderer sr;

	public virtual void Start () {
		sr = (SpriteRenderer) GetComponent ( typeof ( SpriteRenderer ) );
	}

	public virtual void Update () {
		Color colour = sr.color;
		colour.a = alphaToMatch.color.a;
		sr.color = colour;
	}
}
