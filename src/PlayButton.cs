/*
 * Counts a press and release as a tap, and moves the menu camera forward only if the pointer's
 * world y changed by less than 0.2, so vertical drags are ignored.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlayButton : MonoBehaviour
{
    private float starty;

    public virtual void OnMouseDown()
    {
        starty = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
    }

    public virtual void OnMouseUp()
    {
        if (Mathf.Abs(starty - Camera.main.ScreenToWorldPoint(Input.mousePosition).y) >= 0.2f)
        {
            return;
        }

        ((MenuCamera)Camera.main.gameObject.GetComponent(typeof(MenuCamera))).GoForward();
    }

    public virtual void Main()
    {}
}
