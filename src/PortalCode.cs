/*
 * Pulls the Guy object into the portal while testing or playing. After a short run of frames it
 * completes the level in a way that depends on the loaded scene and on Globals flags.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PortalCode : MonoBehaviour
{
    private GameObject guy;
    private bool grabbed;
    private int i;

    public virtual void Start()
    {
        guy = GameObject.Find("Guy");
    }

    public virtual void Update()
    {
        float dist;
        SFX sfx;

        dist = Vector2.Distance(transform.position, guy.transform.position);
        if (Globals.testing || Globals.playing)
        {
            // Capture starts within 0.5 units, and once grabbed it holds while the distance stays
            // under 1.
            if (dist < 0.5f || grabbed && !(dist >= 1))
            {
                if (!grabbed)
                {
                    grabbed = true;
                    sfx = (SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX));
                    sfx.portal.Play();
                }
                // Each grabbed frame closes a quarter of the gap and removes a quarter of the x
                // and y scale: scale 1 becomes 0.75, then 0.5625. The z scale is untouched.
                guy.transform.position = guy.transform.position + (transform.position - guy.transform.position) / 4;
                guy.transform.localScale = guy.transform.localScale + (Vector3)((Vector2.zero - (Vector2) guy.transform.localScale) / 4);
                i++;
                // The counter reaches 6 on the sixth consecutive grabbed frame. This block runs on
                // that frame and on every further grabbed frame.
                if (i > 5)
                {
                    // Progress is recorded only in the Game scene, as a PP, XL or normal level
                    // depending on the flags.
                    if (Application.loadedLevelName == "Game")
                    {
                        if (Globals.pp)
                        {
                            Globals.CompletePPLevel(Globals.leveltoload);
                        }
                        else if (Globals.currentlyPlayingXL)
                        {
                            Globals.CompleteXLLevel(Globals.leveltoload);
                        }
                        else
                        {
                            Globals.CompleteLevel(Globals.leveltoload);
                        }
                    }
                    if (Application.loadedLevelName == "PlayerLevel")
                    {
                        GameObject.Find("FinishSplash").transform.GetChild(0).gameObject.SetActive(true);
                        guy.SetActive(false);
                    }
                    else
                    {
                        if (Globals.testing)
                        {
                            if (Globals.finaltest)
                            {
                                ((DialogOpen)GameObject.Find("DialogOpener").GetComponent(typeof(DialogOpen))).Open();
                            }
                            ((ClickToStopTest)GameObject.Find("StopTesting").GetComponent(typeof(ClickToStopTest))).Stop();
                        }
                        // The bool cast checks that an object named M exists before its component
                        // is used.
                        if (Globals.playing && (bool)GameObject.Find("M"))
                        {
                            ((ClickToMenu)GameObject.Find("M").GetComponent(typeof(ClickToMenu))).Transition();
                        }
                    }
                }
            }
            else
            {
                // Leaving the range resets the counter, so the next capture again needs six
                // frames.
                grabbed = false;
                i = 0;
            }
        }
    }

    public virtual void Main()
    {}
}
