/*
 * Runs one enemy. Touching the guy either kills the enemy, when the guy lands on it from the
 * gravity side, or sets the shared reset flag. Killing moves the enemy far above the room, plays a
 * sound and shows a death effect at the old spot. On a reset or a level change the enemy returns
 * to its local origin, unless block saving marked it to stay dead. `turnback` clears the shared
 * reset flag a short time after this enemy raised it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyCode : MonoBehaviour
{
    public int turnback = -1;
    GuyCode guy;
    private bool dontreset = false;
    public GameObject enemydeathfx;
    Vector2 deathpos;
    public AudioClip death1;
    public AudioClip death2;

    /// <summary>
    /// A sentinel value that differs from real levels, so the first Update resets the position and
    /// records the level.
    /// </summary>
    Vector2 currentlevel = new Vector2 (100, 100);

    public virtual void Start (){
        guy = (GuyCode)GameObject.Find("Guy").GetComponent(typeof(GuyCode));    
    }

    public virtual void Update (){
        if(currentlevel != Globals.currentlevel){
            dontreset = false;
            transform.localPosition = (Vector3)Vector2.zero;
            currentlevel = Globals.currentlevel;
        }

        // After a hit sets `turnback` to 1, this check passes on the second Update, so the reset
        // flag stays up for about two frames.
        if (turnback == 0) {
            Globals.reset = false;            
        }
        turnback--;
        // Being above y 5.4 means the enemy was killed; with block saving on, it stays dead
        // through resets.
        if(!(transform.position.y <= 5.4f)){
            if(Globals.saveblocks){
                dontreset = true;
            }
        }
        // The guy counts as at spawn when he is within 0.1 units of his room entrance.
        bool atspawn = Vector2.Distance(guy.transform.position, guy.roomentrance) < 0.1f;
        bool inbuild = !Globals.testing && !Globals.playing;
        if (Globals.reset) {
            // A reset at spawn or in build mode clears `dontreset`, so even saved kills come back.
            if (atspawn || inbuild) {
                dontreset = false;
            }            
        }
        if (Globals.reset && !dontreset) {
            transform.localPosition = Vector2.zero; 
        }
    }
    
    public virtual void LateUpdate (){
        // While the enemy is dead, the death effect is pinned to where it died each frame.
        if(!(transform.position.y <= 5.4f)){
            enemydeathfx.transform.position = (Vector3)deathpos;            
        }
    }

    /// <summary>
    /// Both callbacks are used, so contact is checked on entering and on every physics step while
    /// overlapping.
    /// </summary>
    public virtual void OnTriggerStay2D ( Collider2D coll  ){
        HitCode(coll);
    }

    public virtual void OnTriggerEnter2D ( Collider2D coll  ){
        HitCode(coll);
    }

    public virtual void HitCode (Collider2D coll){
        if( coll.gameObject.tag != "enemy" && coll.gameObject.tag != "spikeenemy"){
            print(coll.gameObject.tag);
        }
        if(coll.gameObject.tag == "bomb"){
            ((BombCode)coll.gameObject.GetComponent(typeof(BombCode))).Explode();
        }
        if (coll.gameObject.tag == "guy") {
            // A positive gravity means falling downward, so a stomp needs the guy above the enemy.
            if(Globals.gravity > 0){
                // The guy must be more than 0.16 units above the enemy's position; otherwise the
                // touch triggers a reset.
                if(!(coll.gameObject.transform.position.y <= transform.position.y + 0.16f)){
                    Kill();
                    Rigidbody2D guybody =  (Rigidbody2D)coll.gameObject.GetComponent(typeof(Rigidbody2D));            
                    // The bounce raises upward speed to at least 10 and keeps a faster jump
                    // unchanged.
                    if(guybody.velocity.y < 10){
                        guybody.velocity = new Vector2 (guybody.velocity.x, 10);
                    }
                }else{
                    Globals.reset = true;                        
                    turnback = 1;
                }
            }else{
                // Under reversed gravity the check flips: the guy must be more than 0.16 units
                // below, and he is pushed down at a speed of at least 10.
                if(!(coll.gameObject.transform.position.y >= transform.position.y - 0.16f)){
                    Kill();
                    Rigidbody2D guybody =  (Rigidbody2D)coll.gameObject.GetComponent(typeof(Rigidbody2D));            
                    if(guybody.velocity.y > -10){
                        guybody.velocity = new Vector2 (guybody.velocity.x, -10);
                    }
                }else{
                    Globals.reset = true;                        
                    turnback = 1;
                }
            }
        } 
    }

    public virtual void Kill (){
        deathpos = transform.position;
        AudioSource seToUse;
        // One of two enemy sounds is picked at random, with its pitch between 0.975 and 1.025 so
        // repeats sound less alike.
        if(Random.value <= 0.5f){
            seToUse = ((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).enemy2;
        }else{
            seToUse = ((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).enemy1;
        }
        seToUse.pitch = 0.975f + Random.value * 0.05f;
        seToUse.Play();
        // Moving to local y 50 takes the enemy out of play; the checks above y 5.4 elsewhere rely
        // on it.
        transform.localPosition = new Vector3 (transform.localPosition.x, 50, transform.localPosition.z);
        ((Animator)enemydeathfx.GetComponent(typeof(Animator))).SetTrigger("hit"); 
        enemydeathfx.transform.position = (Vector3)deathpos;

    }
    public virtual void Main (){
    }
}
