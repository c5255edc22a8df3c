/*
 * Moves the editor camera between an editing view and a testing view. Each frame it eases toward a
 * target position and size chosen by screen shape and `Globals.testing`. Start places it far left,
 * which makes the first Update jump it into place and start a longer fade.
 */
using UnityEngine;

[System.Serializable]
public class EditorCam : MonoBehaviour
{
    public Vector2 tarpos;
    public float tarsize;
    Camera cam;
    public bool menu = true;
    public FaderCode fader;
    public GameObject menuobject;
    public Selector selector;

    public virtual void Start (){
        float screenaspectratio = (float)Screen.height / (float)Screen.width;
        Globals.playing = false;
        cam = (Camera)GetComponent(typeof(Camera));
        transform.position = new Vector3 (-19.2f, 0, -10);
        // The formula reduces to 9.6 × height/width, so the view is always 19.2 units wide; on a
        // 1920×1080 screen the size is 5.4.
        cam.orthographicSize = 5.4f / (5.4f / screenaspectratio / 9.6f);
    }

    public virtual void Update (){
        float screenaspectratio = (float)Screen.height / (float)Screen.width;
        // Only the start position of -19.2 hits this branch; it jumps to x 1.76 and starts the
        // longer fade.
        if(transform.position.x < -10){
            transform.position = new Vector3 (1.76f, transform.position.y, transform.position.z);
            fader.TransferFade();
        }
        // Screens with a width/height ratio of at least 1.34 (for example 16:9) use the wider
        // editing framing; narrower ones use a size based on the aspect.
        if((Screen.width + 0f) / (Screen.height + 0f) >= 1.34f){
            if(Globals.testing){
                tarpos = (Vector2)new Vector3(0, 0, -10);
                tarsize = 5.4f / (5.4f / screenaspectratio / 9.6f);
            }else{
                tarpos = (Vector2)new Vector3(0, -1.8f, -10);
                tarsize = 7.2f;
            }
        }else{
            if(Globals.testing){
                tarpos = (Vector2)new Vector3(0, 0, -10);
                tarsize = 5.4f / (5.4f / screenaspectratio / 9.6f);
            }else{
                tarpos = (Vector2)new Vector3(1.76f, -1, -10);
                tarsize = 6.4f / (5.4f / screenaspectratio / 9.6f);
            }
        }
        // Each frame covers a quarter of the remaining distance, giving an eased approach; the z
        // position is left unchanged because the Vector2 difference has z 0.
        transform.position += (Vector3) ((tarpos - (Vector2)transform.position) / 4);
        cam.orthographicSize += (tarsize - cam.orthographicSize) / 4;
    }
    public virtual void Main (){
    }
}
