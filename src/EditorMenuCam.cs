/*
 * Each frame sizes the main camera to a fixed width and shifts this object vertically to match.
 */
using UnityEngine;

[System.Serializable]
public class EditorMenuCam : MonoBehaviour
{
    public EditorMenuCam(){
    }

    public virtual void Start (){
    }

    public virtual void Update (){
        float screenaspectratio = (float)Screen.height / (float)Screen.width;
        Camera.main.orthographicSize = 5.4f / (5.4f / screenaspectratio / 9.6f);
        // This keeps the top edge at y 5.4: with size 7.2, yheight is -1.8, and -1.8 + 7.2 = 5.4.
        float yheight = ((Camera.main.orthographicSize / 5.4f) -1) * -5.4f;
        transform.position = new Vector3 (transform.position.x, yheight, transform.position.z);
    }

    public virtual void Main (){
    }
}
