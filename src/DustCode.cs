/*
 * Shows the inner object only when high graphics are on and the game is testing, playing or forced
 * to show through `show`; in every other case it is hidden.
 */
using UnityEngine;

[System.Serializable]
public class DustCode : MonoBehaviour
{
    public GameObject inner;
    public bool show = false;

    public virtual void Start (){
    }

    public virtual void Update (){
        if(Globals.testing || Globals.playing || show){
            if(Globals.highgraphics){
                inner.SetActive(true);
            }else{
                inner.SetActive(false);                
            }
        }else{
            inner.SetActive(false);
        }
    }
    public virtual void Main (){
    }
}
