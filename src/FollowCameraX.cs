/*
 * After all Update calls each frame, takes objectToFollow's x position and keeps this object's own
 * y and z.
 */
using UnityEngine;

[System.Serializable]
public class FollowCameraX : MonoBehaviour
{
    public Transform objectToFollow;

	public virtual void Start ()
	{
		
	}

	public virtual void LateUpdate ()
	{
		transform.position = new Vector3 (objectToFollow.position.x,transform.position.y,transform.position.z);
	}
}
