/*
 * Scales the object in or out over time frames with a bouncy easing curve. FlyIn and FlyOut set
 * the step counter and direction, and Update moves i one step per frame toward time or toward 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Fly : MonoBehaviour
{
    public float time;
    public int i;
    public int dir;

    public Fly()
    {
        time = 50;
    }
	
	public virtual void Start ()
	{
		transform.localScale = new Vector2(realbounceout(i/time), realbounceout(i/time));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	    if(i<time && dir == 1)
	    {
	        i++;
    	    transform.localScale = new Vector2(realbounceout(i/time), realbounceout(i/time));
	    }
	    if(i>0 && dir == -1)
	    {
	        i--;
	        transform.localScale = new Vector2(realbounceout(i/time), realbounceout(i/time));
	    }
	}
	
    public virtual float realbounceout (float x)
    {
        float b = (float)Math.PI/2;
        // Cubic easing with f(0) = 0 and f(1) = 1. It rises above 1 just before the end and then
        // settles back to 1, which gives the bounce.
        return (Mathf.Pow (b * x - b, 3) + Mathf.Pow (b * x - b, 2)) / (Mathf.Pow (b, 3) - Mathf.Pow (b, 2)) + 1;

    }
    
    public virtual void FlyIn()
    {
        i = 0;
        dir = 1;
    }
    
    public virtual void FlyOut()
    {
        i = (int)time;
        dir = -1;
    }
}
