/*
 * On click, loads the selected user level into the editor scene.
 */
using UnityEngine;

[System.Serializable]
public class EditLevelButton : MonoBehaviour
{
    public virtual void Start (){
    }

    public virtual void Update (){
    }

    public virtual void OnMouseDown (){
        string level = Globals.userlevels[Globals.currentuserlevel]; 
        // The current level is fixed at (10, 10) before the scene loads.
        Globals.currentlevel = new Vector2 (10, 10);
        // The stored level string is split on '|' into the world code array that the editor reads.
        Globals.worldcode = level.Split("|"[0]);
        print("loading level: " + level);
        Application.LoadLevel("LevelEditor");
    }  
    public virtual void Main (){
    }
}
