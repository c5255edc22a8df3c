/*
 * Pushes tagged objects in front of a fan while fans are on, and spins the fan animation up or
 * down. Trigger events collect guy, balloonproof and bomb objects into objectstoaffect without
 * duplicates. While Globals.fans is true, FixedUpdate applies Affect to each collected object. The
 * list is cleared only outside testing and playing, so during play objects stay listed after
 * leaving the trigger and only Affect's range checks limit the push. When fans are off, the
 * animator speed ramps down and FixedUpdate returns before any push.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FanCode : MonoBehaviour
{
	public int r;
    public Array objectstoaffect;
    public int animstart;
    private Animator  anim;
    public bool slowdown;
    public float maxSpeed;
    public float slowSpeed;
    
	public virtual void Start ()
	{
	    objectstoaffect = new UnityScript.Lang.Array ();
		// Rotation rounded to whole degrees chooses the push direction in Affect. Only 0, 90, 180
		// and 270 push anything.
		r = (int)Mathf.Round(transform.localEulerAngles.z) % 360;
		anim = (Animator)GetComponent (typeof(Animator));
        maxSpeed = 1;
		// A random ramp rate and start speed keep neighbouring fans out of step.
		slowSpeed = 0.01f + UnityEngine.Random.value * 0.005f;
        anim.speed = 0.9f + UnityEngine.Random.value * 0.1f;
    }

    public virtual void Awake ()
    {
    }
	
    /// <summary>
    /// Stops the animation only when the spin-down has parked the speed at exactly 0.1.
    /// </summary>
    public virtual void FanLastFrame()
    {
        if(anim.speed == 0.1f)
            anim.speed = 0;
    }

	public virtual void FixedUpdate ()
	{
        if (!Globals.playing && !Globals.testing)
            objectstoaffect = new UnityScript.Lang.Array ();
		if (Globals.fans)
		{
			// Ramps up by slowSpeed per physics step until the speed reaches maxSpeed (1). The
			// last step may overshoot slightly.
			if (!(anim.speed >= maxSpeed))
            {
                anim.speed = anim.speed + slowSpeed;
                anim.SetBool ("go", true);
			}
        }
		else
		{
            // Spin-down subtracts slowSpeed while the speed is above 0.1, then clamps it to
            // exactly 0.1 so FanLastFrame can recognise it. Once the speed is 0, go is cleared.
            // E.g. speed 0.105 with slowSpeed 0.012 drops to 0.093, and the next step sets it to
            // 0.1.
            if (!(anim.speed <= 0.1f)){
				anim.speed = anim.speed - slowSpeed;
				
			}else if(!(anim.speed <= 0))
                anim.speed = 0.1f;
            else
                anim.SetBool ("go", false);
			return;
        }

        if (objectstoaffect.length > 0)
        {
            foreach(object i in objectstoaffect)
            {
                // Entries not stored as GameObject are coerced to one before the push.
                Affect ((!(i is GameObject)? (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(i, typeof(GameObject)): (GameObject)i));
            }
        }
    }

    public virtual void OnTriggerEnter2D (Collider2D coll)
    {
        Trig(coll);
    }
    
    public virtual void OnTriggerStay2D (Collider2D coll)
    {
        Trig(coll);
    }
    
    public virtual void Trig (Collider2D coll)
    {
        if (coll.gameObject.tag == "guy" || coll.gameObject.tag == "balloonproof" || coll.gameObject.tag == "bomb")
        {
            if(!CheckIfContains (coll.gameObject))
            {
                    objectstoaffect.Add (coll.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Linear scan using Boo's runtime equality.
    /// </summary>
    public virtual bool CheckIfContains (GameObject input)
    {
        foreach(object i in objectstoaffect)
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(i, input))
                return true;
        }
        return false;
    }

    /// <summary>
    /// For each orientation the object must be on the blowing side, within 0.32 of the fan's centre
    /// line and less than 3.2 away. The velocity added is (3.2 - distance) / 2, so it fades to zero
    /// at the edge. E.g. an upright fan with the guy 1.2 above adds 1.0 to vertical velocity per
    /// step. Vertical pushes also set GuyCode.jumping when the object has a GuyCode.
    /// </summary>
    public virtual void Affect (GameObject guy)
    {
        if (r == 0)
        {
            if (!(transform.position.y >= guy.transform.position.y))
                if (!(Mathf.Abs (transform.position.x - guy.transform.position.x) >= 0.32f))
                    if (!(guy.transform.position.y - transform.position.y >= 3.2f))
                    {
                        if ((bool)(GuyCode)guy.GetComponent (typeof(GuyCode)))
                            ((GuyCode)guy.GetComponent (typeof(GuyCode))).jumping = true;
                        ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity = new Vector2 (
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.x,
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.y +
                            Mathf.Max (0, 3.2f - (guy.transform.position.y - transform.position.y)) / 2);
                    }
        }
        if (r == 180)
        {
            if (!(transform.position.y <= guy.transform.position.y))
                if (!(Mathf.Abs (transform.position.x - guy.transform.position.x) >= 0.32f))
                    if (!(transform.position.y - guy.transform.position.y >= 3.2f))
                    {
                        if ((bool)(GuyCode)guy.GetComponent (typeof(GuyCode)))
                            ((GuyCode)guy.GetComponent (typeof(GuyCode))).jumping = true;
                        ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity = new Vector2 (
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.x,
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.y -
                            Mathf.Max (0, 3.2f - (transform.position.y - guy.transform.position.y)) / 2);
                    }
        }
        // At 90 degrees the fan pushes toward negative x, and at 270 toward positive x.
        if (r == 90)
        {
            if (!(transform.position.x <= guy.transform.position.x))
                if (!(Mathf.Abs (transform.position.y - guy.transform.position.y) >= 0.32f))
                    if (!(transform.position.x - guy.transform.position.x >= 3.2f))
                        ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity = new Vector2 (
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.x -
                            Mathf.Max (0, 3.2f - (transform.position.x - guy.transform.position.x)) / 2, 
                        	((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.y);
        }
        if (r == 270)
        {
            if (!(transform.position.x >= guy.transform.position.x))
                if (!(Mathf.Abs (transform.position.y - guy.transform.position.y) >= 0.32f))
                    if (!(guy.transform.position.x - transform.position.x >= 3.2f))
                        ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity = new Vector2 (
                            ((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.x +
                            Mathf.Max (0, 3.2f - (guy.transform.position.x - transform.position.x)) / 2, 
                        	((Rigidbody2D)guy.GetComponent (typeof(Rigidbody2D))).velocity.y);
        }
    }
}
