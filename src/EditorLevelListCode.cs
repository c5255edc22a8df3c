/*
 * Rebuilds the editor's list of user levels as one button per level, stacked downward and tagged
 * with its level index.
 */
using UnityEngine;

[System.Serializable]
public class EditorLevelListCode : MonoBehaviour
{
    public GameObject button;

    public virtual void Start (){
        Reset();
    }

    public virtual void Update (){
    }

    public virtual void Reset (){
        for(int i = 0; i < transform.childCount; i++){
            // Destroy takes effect at the end of the frame, so the old buttons are still children
            // while the new ones are added.
            Destroy(transform.GetChild(i).gameObject);            
        }
        for(int i = 0; i < Globals.userlevels.Length; i++){
            GameObject tempbutton = Instantiate(button);
            ((ClickToEditLevel)tempbutton.GetComponent(typeof(ClickToEditLevel))).levelid = i;
            tempbutton.transform.parent = transform;
            // Buttons are 2.24 units apart from y 2.36 downward; for example, index 2 sits at
            // -2.12.
            tempbutton.transform.localPosition = new Vector2 (0, i * -2.24f + 2.36f);
        }
    }

    public virtual void Main (){
    }
}
