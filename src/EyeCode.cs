/*
 * Plays a blink animation at random intervals.
 */
using UnityEngine;

[System.Serializable]
public class EyeCode : MonoBehaviour
{
    Animator anim;
    private int i;

    public EyeCode(){
    }

    public virtual void Start (){
        anim = (Animator)GetComponent(typeof(Animator));
        // A random first delay of 0 to 149 frames keeps several eyes from blinking in step.
        i = (int)(Random.value * 150);
    }

    public virtual void Update (){
        i--;
        if(i < 0){
            // Later blinks come every 50 to 149 frames.
            i = (int)(50 + Random.value * 100);
            anim.SetTrigger("blink");
        }
    }
    public virtual void Main (){
    }
}
