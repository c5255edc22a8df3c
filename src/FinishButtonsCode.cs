/*
 * Every frame, hides the inside object once both the level difficulty and the rating are above
 * zero, and shows it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class FinishButtonsCode : MonoBehaviour
{
    public GameObject inside;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
        if(Globals.playerleveldifficulty > 0 && Globals.playerlevelrating > 0)
            inside.SetActive(false);
        else
            inside.SetActive(true);
    }
}
