/*
 * Each frame, moves the object's x to the main camera's left or right visible edge plus offset,
 * keeping its y and z.
 */
using System;
using UnityEngine;

[Serializable]
public class AlignToSide : MonoBehaviour
{
	public sides side;
	public float offset;

	public virtual void Update()
	{
		// Half the visible width: size 5 on a 1920×1080 screen gives about 8.89 units.
		float halfwidth = Camera.main.orthographicSize * Screen.width / Screen.height;
		float edge = side == sides.left ? -halfwidth : halfwidth;
		transform.position = new Vector3(Camera.main.transform.position.x + edge + offset, transform.position.y, transform.position.z);
	}
}
