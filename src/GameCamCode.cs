/*
 * Moves the game camera horizontally. With a still camera it only sets the orthographic size to
 * fit 9.6 units of half-width. Otherwise it eases toward the guy, lets the player drag with the
 * mouse, and then clamps x to the level bounds. A drag starts only when the mouse is between 100
 * and 200 pixels from where the button went down. After that Globals.stopmoving freezes startpos,
 * so the camera follows the drag offset from where it began.
 */
using UnityEngine;

[System.Serializable]
public class GameCamCode : MonoBehaviour
{
    public Transform guy;

    public bool dragging;
    public Vector2 startdragpos;
    public float startpos;

    private int delay;

    private float pixelstounits;

    private bool go;

    // Use this for initialization
    public virtual void Start ()
    {
        // Converts pixels to world units, taking the screen height as 10.8 units.
        pixelstounits = Screen.height / 10.8f;
    }

    // Update is called once per frame
    public virtual void Update ()
    {
        if (Globals.stillCamera)
            Camera.main.orthographicSize = 9.6f / ((Screen.width )/ (float)(Screen.height));
        else
        {
            print ("moving");
            delay -= 1;
            if (!(guy.position.x <= -9.6f))
                if (!dragging)
                    if (delay < 0)
                    {
                        // Covers a quarter of the remaining gap to the guy's x each frame. This is
                        // skipped while the guy is left of -9.6, while dragging is set, or while
                        // delay is not yet negative.
                        transform.position = new Vector3 (
                            transform.position.x+(guy.position.x-transform.position.x)/4,
                                    transform.position.y,
                                    transform.position.z);
                    }

            if (Input.GetMouseButtonDown (0))
            	startdragpos = Input.mousePosition;
            if (Input.GetMouseButton (0))
            {
            	float v = startdragpos.x - Input.mousePosition.x;
            	if(!Globals.stopmoving)
            		startpos = transform.position.x;
                if (!(Mathf.Abs (v) <= 100))
                    if (!(Mathf.Abs (v) >= 200))
                        go = true;
                if (go)
                {
                    Globals.stopmoving = true;
                    transform.position = new Vector3 (startpos + v / pixelstounits
                        , transform.position.y, 
                        transform.position.z);
                }
            } else
            {
                Globals.stopmoving = false;
                go = false;
            }
            // Clamps x so the view's half-width, 5.4 / aspect with aspect as height / width, stays
            // inside -9.6 to 9.6. E.g. at 16:9 the aspect is 0.5625 and the half-width is 9.6, so
            // x is pinned to 0.
            float aspect = 0;
            aspect = new Vector2(Screen.width, Screen.height).y/new Vector2(Screen.width, Screen.height).x;
            if (!(transform.position.x >= 5.4f / aspect - 9.6f))
                transform.position = new Vector3 (5.4f / aspect - 9.6f, transform.position.y, transform.position.z);

            if (!(transform.position.x <= -5.4f / aspect + 9.6f))
                transform.position = new Vector3 (-5.4f / aspect + 9.6f, transform.position.y, transform.position.z);
        }
    }

}
