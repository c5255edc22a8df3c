/*
 * Makes an enemy block solid and visible during play or test only while some enemy remains in
 * play. An enemy counts when its tagged object sits below y 5.4, the height above which a killed
 * enemy is moved. Outside play the block is only made opaque.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBlockCode : MonoBehaviour
{
    Collider2D c;
    SpriteRenderer sr;
    public int counter;

    public EnemyBlockCode(){
        counter = 2;
    }
    public virtual void Start (){
        c = (Collider2D)GetComponent(typeof(Collider2D));
        sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
    }

    public virtual void Update (){
    }

    public virtual void LateUpdate (){
        if(Globals.testing || Globals.playing){
            bool shouldshow = false;
            // A single enemy or spike enemy below y 5.4 is enough to keep the block active.
            GameObject[] enemyarray = GameObject.FindGameObjectsWithTag("enemy");
            foreach(GameObject e in enemyarray){
                if(!(e.transform.position.y >= 5.4f)){
                    shouldshow = true;                    
                }                
            }
            GameObject[] spikearray = GameObject.FindGameObjectsWithTag("spikeenemy");
            foreach(GameObject e in spikearray){
                if(!(e.transform.position.y >= 5.4f)){
                    shouldshow = true;                    
                }                
            }
            if(shouldshow){
                c.enabled = true;
                sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 1);
            }else{
                // With no enemy left, the block becomes transparent and loses its collider so the
                // guy can pass.
                c.enabled = false;
                sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 0);
            }
        }else{
            // In build mode only the alpha is restored; the collider keeps whatever state it was
            // last given.
            sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 1);
        }
    }
    public virtual void Main (){
    }
}
