/*
 * Loads the main menu scene on the Update after this button is pressed.
 */
using UnityEngine;

[System.Serializable]
public class EditorMainMenuButton : MonoBehaviour
{
    private int i;

    public EditorMainMenuButton(){
        // -1 is the idle state, in which Update does nothing.
        i = -1;
    }

    public virtual void Start (){
    }

    public virtual void Update (){
        if(i > 0){
            i--;
        }else if(i == 0){
            Application.LoadLevel("Menu");
        }
    }

    public virtual void OnMouseDown (){
        // Setting 0 makes the next Update load the menu.
        i = 0;
    }
    public virtual void Main (){
    }
}
