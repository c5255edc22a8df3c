/*
 * Toggles the global fan switch when the guy, a bomb or a balloonproof object touches this
 * trigger, and shows the on or off sprite. The ready flag debounces the toggle: a contact flips
 * Globals.fans once, and later enter or stay events are ignored until something exits. In build
 * mode a reset turns the fans back on and sets Globals.resetfans.
 */
using UnityEngine;

[System.Serializable]
public class FanButtonCode : MonoBehaviour
{
    private bool ready;
    public Sprite on;
    public Sprite off;
    private SpriteRenderer sr;
    private GameObject guy;
    // Use this for initialization
    
    public FanButtonCode()
    {
        ready = true;
    }

    public virtual void Start ()
    {
        sr = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
        guy = GameObject.Find ("Guy");
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
        if (Globals.reset && !Globals.testing && !Globals.playing)
        {
            Globals.fans = true;
            Globals.resetfans = true;
        }
        sr.sprite = !Globals.fans ? off : on;
    }

    public virtual void OnTriggerStay2D (Collider2D coll)
    {
        HitCode (coll);
    }

    public virtual void OnTriggerEnter2D (Collider2D coll)
    {
        HitCode (coll);
    }

    public virtual void OnTriggerExit2D (Collider2D coll)
    {
        // Any exiting collider re-arms the button, not only the one that pressed it.
        ready = true;
    }
    public virtual void HitCode (Collider2D coll)
    {
        if (ready)
        {
            if (coll.gameObject.tag == "bomb" || coll.gameObject.tag == "guy" || coll.gameObject.tag == "balloonproof")
            {
                print ("turning fans " + (!Globals.fans ? "on" : "off"));
                Globals.fans = !Globals.fans;
                ready = false;
                ((AudioSource)GetComponent (typeof(AudioSource))).Play ();
            }
        }
    }
}
