/*
 * Lets the user edit a text display with the on-screen keyboard; a level-name field can only be
 * edited outside play and test mode.
 */
using UnityEngine;

[System.Serializable]
public class EditableTargetText : MonoBehaviour
{
    public TouchScreenKeyboard keyboard;
    public DynamicText dt;
    public bool levelname = false;

    public virtual void OnMouseDown (){
        // Non-level-name fields always open the keyboard; level-name fields open it only when
        // neither playing nor testing.
        if(!levelname || (levelname && !Globals.playing && !Globals.testing)){
            keyboard = TouchScreenKeyboard.Open(dt.GetText(), TouchScreenKeyboardType.Default);
        }
    }

    public virtual void OnGUI (){
        if(keyboard != null){
            // The keyboard text is copied only while the sibling EditableText is listening, so
            // once it stops, later keyboard changes are ignored.
            if(((EditableText)dt.gameObject.GetComponent(typeof(EditableText))).listen){
                dt.SetText(keyboard.text);        
            }
        }
    }

    public virtual void Update (){
        if(keyboard != null){
            // Once the keyboard reports done, listening on the sibling EditableText is switched
            // off.
            if(keyboard.done){
                ((EditableText)dt.gameObject.GetComponent(typeof(EditableText))).listen = false;
            }
        }
    }
    public virtual void Main (){
    }
}
