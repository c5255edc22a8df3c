/*
 * Animates a flickering spark. Each frame it spins by a random 6 to 30 degrees and eases its x
 * scale a quarter of the way toward a target. The target is re-rolled between 0.75 and 1.25 every
 * third frame, as i counts 2, 1, 0 and then resets.
 */
using UnityEngine;

[System.Serializable]
public class FuseCode : MonoBehaviour
{
    private int i;
    private float tarscale;
    public FuseCode()
    {
        i = 2;
        tarscale = 1;
    }
    
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		i--;
	    if(i<0)
	    {
	        i = 2;
	        tarscale = UnityEngine.Random.value * 0.5f + 0.75f;
	    }
	    transform.localEulerAngles = new Vector3 (
	    	transform.localEulerAngles.x,
	    	transform.localEulerAngles.y,
	    	transform.localEulerAngles.z+(6 + UnityEngine.Random.value*24));
	    transform.localScale = new Vector3 (
	    	transform.localScale.x+(tarscale-transform.localScale.x)/4,
	    	transform.localScale.y,
	    	transform.localScale.z);
	    // Copies the x scale into y so the spark stays uniform in width and height.
	    transform.localScale = new Vector3 (
	    	transform.localScale.x,
	    	transform.localScale.x,
	    	transform.localScale.z);
	}
}
