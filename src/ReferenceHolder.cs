/*
 * Exposes undo and redo GameObject fields for other scripts; Start and Update do nothing.
 */
using UnityEngine;

public class ReferenceHolder : MonoBehaviour
{
    public GameObject undo;
    public GameObject redo;
    
    public void Start ()
    {
    }
    
    public void Update ()
    {
    }
}
