/*
 * Sets the current level to (10, 10) when the editor scene starts.
 */
using UnityEngine;

[System.Serializable]
public class EditorStartCode : MonoBehaviour
{
    public EditorStartCode(){
    }

    public virtual void Start (){
        Globals.currentlevel = new Vector2 (10, 10);
    }

    public virtual void Update (){
    }
    public virtual void Main (){
    }
}
