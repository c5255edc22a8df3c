/*
 * Edits a text display from typed keys while `listen` is set, and also from the on-screen keyboard
 * opened on click. When `emptyatstart` is set, the text is cleared shortly after the object is
 * enabled. Typing is limited to `characterLimit` characters.
 */
using UnityEngine;

[System.Serializable]
public class EditableText : MonoBehaviour
{
    private DynamicText dt;
    public bool listen = false;
    public bool emptyatstart = false;
    int cleartext = 0;
    public int characterLimit = 50;
    public TouchScreenKeyboard keyboard = null;

    public virtual void Start (){
        dt = (DynamicText)GetComponent(typeof(DynamicText));
    }

    public virtual void OnEnable (){
        if(emptyatstart){
            // With 2, the clear happens on the second Update after enabling, because the counter
            // drops to 1 only after the first Update.
            cleartext = 2;            
        }
    }

    public virtual void Update (){
        if(cleartext == 1){ 
            dt.SetText("");            
        }
        // The counter keeps counting down below zero, so the clear fires only once per enable.
        cleartext--;

        if(listen){
            foreach(char c in Input.inputString){
                int cint = c;
                // A backspace removes the last character, and it does nothing when the text is
                // already empty.
                if(c == "\b"[0]){
                    if(dt.GetText().Length != 0){
                        dt.SetText(dt.GetText().Substring(0, dt.GetText().Length-1));
                    }
                }else if(cint >= 32 && cint <= 122 && dt.GetText().Length < characterLimit) {
                    dt.SetText(dt.GetText() + c);
                }
            }
        }
    }

    public virtual void OnMouseDown (){
        keyboard = TouchScreenKeyboard.Open(dt.GetText(), TouchScreenKeyboardType.Default);
    }

    public virtual void OnGUI (){
        if(keyboard != null){
            dt.SetText(keyboard.text);        
        }
    }
    public virtual void Main (){
    }
}
