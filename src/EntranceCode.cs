/*
 * Marks a room entrance that is visible only in build mode. On entering the first room, it waits
 * for its countdown, sets gravity and moves the guy here. It records this spot as his start
 * position and room entrance and sets him to jumping.
 */
using UnityEngine;

[System.Serializable]
public class EntranceCode : MonoBehaviour
{
    SpriteRenderer sr;
    int i;

    public EntranceCode(){
        // The countdown starts at 2, so the placement happens on the second Update.
        i = 2;
    }

    public virtual void Start (){
        sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
    }

    public virtual void Update (){
        if(Globals.testing || Globals.playing) {
            sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 0);
        }else{
            sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 1);
        }
        i--;
        // When `firstroom` is set after the countdown has already passed, `i` is reset to 0 so the
        // placement still happens on this frame.
        if(Globals.firstroom && i < 0){
            i = 0;
        }
        if(i == 0){
            if(Globals.firstroom){
                // Gravity is set to 3 and `firstroom` is cleared, so this placement runs once per
                // first-room entry.
                Globals.gravity = 3;
                Globals.firstroom = false;
                GameObject guy = GameObject.Find("Guy");
                print(1);
                if(((GuyCode)guy.GetComponent(typeof(GuyCode))).enabled){
                    // The guy is moved only if his GuyCode is enabled and he is below y 15.
                    if(!(guy.transform.position.y >= 15)){
                        print(2);
                        guy.transform.position = transform.position;
                        ((GuyCode)guy.GetComponent(typeof(GuyCode))).startpos = (Vector2)transform.position;
                        ((GuyCode)guy.GetComponent(typeof(GuyCode))).roomentrance = (Vector2)transform.position;
                        ((GuyCode)guy.GetComponent(typeof(GuyCode))).jumping = true;
                    }
                }
            
            }
        }
    }
    public virtual void Main (){
    }
}
