/*
 * Opens the on-screen keyboard on click, mirrors its text into the linked text display, and starts
 * a search each time a finished entry differs from the last one searched.
 */
using UnityEngine;

[System.Serializable]
public class EditableSearchTargetText : MonoBehaviour
{
    public bool signpost = false;
    public TouchScreenKeyboard keyboard;
    public DynamicText dt;
    public PressEnterToSearch e;
    private string oldtext;

    public virtual void Start (){
    }

    public virtual void OnMouseDown (){
        keyboard = TouchScreenKeyboard.Open(dt.GetText(), TouchScreenKeyboardType.Default);
    }

    public virtual void Update (){
        // `oldtext` stops a repeat search on every frame while the same finished text stays in the
        // keyboard.
        if(keyboard != null && keyboard.done && keyboard.text != oldtext){
            oldtext = keyboard.text;
            e.Search();
        }
    }

    public virtual void OnGUI (){
        if(keyboard != null){
            // OnGUI can run several times per frame, so the display keeps echoing the live
            // keyboard text as the user types.
            dt.SetText(keyboard.text);        
        }
    }

    public virtual void Main (){
    }
}
