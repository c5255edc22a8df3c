/*
 * Every frame, places the object at startoffset with y scale scaleMultiplier under positive
 * gravity. Otherwise it uses offset and mirrors the y scale to -scaleMultiplier, so zero gravity
 * counts as flipped.
 */
using UnityEngine;

[System.Serializable]
public class FlipTowardsGravity : MonoBehaviour
{
    public Vector2 startoffset;
    public Vector2 offset;
    public float scaleMultiplier;
    
    public FlipTowardsGravity()
    {
        scaleMultiplier = 1;
    }

	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
        if(Globals.gravity>0)
        {
            transform.localPosition = startoffset;
            transform.localScale = new Vector3 (transform.localScale.x,scaleMultiplier,transform.localScale.z);
        }
        else
        {
            transform.localPosition = offset;
            transform.localScale = new Vector3 (transform.localScale.x,-scaleMultiplier,transform.localScale.z);
        }
	}
}
