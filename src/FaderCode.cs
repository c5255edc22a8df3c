/*
 * Controls a full-screen fade overlay whose alpha drops by 0.1 each frame. A normal fade starts at
 * alpha 1, a transfer fade at 1.2, and any reset during play or testing restarts the fade. The
 * overlay is black unless the white flash setting keeps its own color.
 */
using UnityEngine;

[System.Serializable]
public class FaderCode : MonoBehaviour
{
    SpriteRenderer sr;
    float i;
    public bool fadeAtStart = false;

    public FaderCode(){
    }

    public virtual void Awake (){
        sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        if(!Globals.whiteflash){
            sr.color = Color.black;
        }
        // With `fadeAtStart` the overlay starts opaque; otherwise it starts clear.
        i = fadeAtStart ? 1 : 0;
        sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, i);
    }

    public virtual void Update (){
        if(i > 0){
            i -= 0.1f;
        }
        // Alpha is capped at 1, so the transfer fade's 1.2 stays fully opaque for two frames (1.1,
        // then 1.0) before it fades.
        sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, (i <= 1 ? i : 1));
        // While the reset flag stays up, this restarts the fade every frame, so the screen stays
        // opaque until the flag clears.
        if (Globals.reset) {
            if (Globals.testing || Globals.playing) {
                Fade();
            }            
        }
    }

    public virtual void Fade (){
        i = 1;
    }

    public virtual void TransferFade (){
        i = 1.2f;
    }
    public virtual void Main (){
    }
}
