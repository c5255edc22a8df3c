/*
 * Destroys this block once the editor moves away from the level it was created in, or when
 * testing, playing or the editor camera's menu is active.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class RedBlockCode : MonoBehaviour
{
    private Vector2 mycoords;
    private EditorCam cc;

    public virtual void Start()
    {
        // The level in view at creation is remembered so that Update can compare it against the
        // current level.
        mycoords = Globals.currentlevel;
        cc = (EditorCam)Camera.main.gameObject.GetComponent(typeof(EditorCam));
    }

    public virtual void Update()
    {
        if (!(Globals.currentlevel != mycoords || (Globals.testing || (Globals.playing || cc.menu))))
        {
            return;
        }

        Object.Destroy(gameObject);
    }

    public virtual void Main()
    {}
}
