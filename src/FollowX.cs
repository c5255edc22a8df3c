/*
 * Every frame, moves the referenced object to this object's x position and leaves that object's y
 * and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class FollowX : MonoBehaviour
{
    public GameObject @object;
	public virtual void Start ()
	{
		
	}

	public virtual void Update ()
	{
		@object.transform.position = new Vector3 (transform.position.x,@object.transform.position.y,@object.transform.position.z);
	}
}
