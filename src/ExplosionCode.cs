/*
 * Marks an explosion area. Touching the guy raises the shared reset flag, which is lowered two
 * Updates later, and touching an enemy or spike enemy kills it.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionCode : MonoBehaviour
{
    public int turnback;

    public ExplosionCode(){
        turnback = -1;
    }

    public virtual void Start (){
    }

    /// <summary>
    /// The sprite is cleared on each enable, so no leftover frame shows before the animation sets
    /// one.
    /// </summary>
    public virtual void OnEnable (){
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = null;
    }

    public virtual void Update (){
        // Decrementing before the check means a `turnback` of 2 clears the reset on the second
        // Update; -1 and below never trigger it.
        turnback--;   
        if (turnback == 0) {
            Globals.reset = false;            
        }
    }

    public virtual void OnTriggerEnter2D ( Collider2D coll  ){
        Trig(coll);
    }
    
    public virtual void Trig (Collider2D coll) {
        if (coll.gameObject.tag == "guy") {
            Globals.reset = true;
            turnback = 2;
        }
        if (coll.gameObject.tag == "enemy") {
            ((EnemyCode)coll.gameObject.GetComponent(typeof(EnemyCode))).Kill();
        }
        if (coll.gameObject.tag == "spikeenemy") {
            ((SpikeEnemyCode)coll.gameObject.GetComponent(typeof(SpikeEnemyCode))).Kill();
        }
    }
    public virtual void Main (){
    }
}
