/*
 * Drives a block that falls once the guy lands on it and comes back on a level change or a reset.
 * Collisions with the guy set the animator's "fall" flag. Each frame, Update reads the animator's
 * current state to switch the collider on or off and to decide whether a fallen block should stay
 * fallen while Globals.saveblocks is set. It also pulses the "reset" flag when Globals.reset asks
 * for it, and plays the shared falling-block sound when "fall" turns on.
 */
using UnityEngine;

[System.Serializable]
public class FallingBlockCode : MonoBehaviour
{
    private Animator anim;
    private bool oldf;
    private bool dontreset;
    private GuyCode guy;
    /// <summary>
    /// Starts at (100,100), so unless the current level is (100,100) the first Update sees a
    /// mismatch and runs the level-change reset.
    /// </summary>
    private Vector2 currentlevel = new Vector2(100f,100f);
    //resets
    //otherwise, falls when guy is on top

    public virtual void Start () 
    {
        guy = (GuyCode)GameObject.Find("Guy").GetComponent(typeof(GuyCode));
        anim = (Animator)GetComponent(typeof(Animator));
        anim.SetBool("reset", true);
    }
    
    public virtual void Update ()
    {
        if(currentlevel != Globals.currentlevel){
            print("resetting");
            dontreset = false;
            anim.SetBool("reset", true);
            ((Collider2D)GetComponent (typeof(Collider2D))).enabled = true;
            anim.SetBool("fall", false);
            currentlevel = Globals.currentlevel;
        }
        if(CurrentState("Base Layer.revive")){
            ((Collider2D)GetComponent(typeof(Collider2D))).enabled = true;
            anim.SetBool("fall", false);
        }
        if(CurrentState("Base Layer.Empty"))
        	((Collider2D)GetComponent (typeof(Collider2D))).enabled = false;
        if(Application.loadedLevelName == "Game" && !CurrentState("Base Layer.Empty"))
        	((Collider2D)GetComponent (typeof(Collider2D))).enabled = true;
        if(CurrentState("Base Layer.Empty") || CurrentState("Base Layer.Fall")){
        	if(Globals.saveblocks){
        		dontreset = true;
        	}
        }
        // Within 0.1 units of the room entrance counts as respawned. In build mode (neither
        // testing nor playing) a reset clears the kept-fallen flag even away from the entrance.
        bool atspawn = Vector2.Distance (guy.transform.position, guy.roomentrance) < 0.1f;
        bool inbuild = !Globals.testing && !Globals.playing;
        if(Globals.reset)
			if(atspawn || inbuild)
			{
				dontreset = false;
			}
        // Reset is cleared every frame and set again only while Globals.reset holds and the block
        // is not kept fallen, so it acts as a per-frame pulse.
        anim.SetBool("reset", false);
        if(Globals.reset && !dontreset)
        anim.SetBool("reset", true);
        
        // Plays the sound only on a change of fall from false to true, not every frame it stays
        // true.
        if(oldf != anim.GetBool ("fall")){
            oldf = anim.GetBool ("fall");
            if(oldf)
                ((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).fallingblock.Play();
        }
        oldf = anim.GetBool ("fall");
    }
    
	public virtual void OnCollisionEnter2D (Collision2D collision)
	{
        coll (collision);
    }
    
 	public virtual void OnCollisionStay2D (Collision2D collision)
	{
        coll (collision);
    }
    
    public virtual void coll (Collision2D collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer ("guy"))
        {
            if (Globals.gravity > 0)
            {
                // With positive gravity the guy must be more than 0.32 above the block to trigger
                // the fall, and with gravity flipped more than 0.32 below. E.g. block at y 0: a
                // guy at 0.5 makes it fall, a guy at 0.2 touching its side does not.
                if (!(collision.collider.gameObject.transform.position.y <= transform.position.y + 0.32f))
                    anim.SetBool("fall", true);
            }
            else
            {
                if (!(collision.collider.gameObject.transform.position.y >= transform.position.y - 0.32f))
                    anim.SetBool("fall", true);
            }
        }
    }
    
    public virtual bool CurrentState(string input)
    {
        // Compares hashes of layer 0's current state name, so input must include the "Base Layer."
        // prefix.
        return anim.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash(input);
    }
}
