using UnityEngine;

[System.Serializable]
public class FollowMouse : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	    Vector2 v = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
	    // Assigning a Vector2 sets z to 0, so the object sits at depth 0 whatever the camera
	    // depth.
	    transform.position = new Vector2(v.x,v.y);
	}
}
