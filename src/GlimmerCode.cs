/*
 * Plays a twinkle by scaling along the anim curve as i advances by glimmerspeed each frame. Once i
 * passes 1 it restarts with a new random rotation, speed, size and position, and i begins again
 * between -1 and 0.
 */
using UnityEngine;

[System.Serializable]
public class GlimmerCode : MonoBehaviour
{
	public AnimationCurve anim;
	public float i;
    private float glimmerspeed,glimmersize;

    public GlimmerCode()
    {
        glimmerspeed = 0.1f;
        glimmersize = 1;
    }
    public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		i+=glimmerspeed;
		float v = anim.Evaluate(i)*glimmersize;
		transform.localScale = new Vector3(v,v,transform.localScale.z);
		if(i > 1)
		{
		    transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, UnityEngine.Random.value * 90);
			i=0-UnityEngine.Random.value;
			glimmerspeed = UnityEngine.Random.Range(0.025f, 0.075f);
			glimmersize = UnityEngine.Random.Range(0.75f, 1.25f);
			transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), transform.localPosition.y, transform.localPosition.z);
			// The new y is the new x plus up to 0.14 either way, keeping the glimmer near a
			// diagonal. The next two lines clamp y to the range -0.3 to 0.3.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.x + UnityEngine.Random.Range(-0.14f, 0.14f), transform.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Max(transform.localPosition.y,-0.3f), transform.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Min(transform.localPosition.y,0.3f), transform.localPosition.z);
		}
	}
}
