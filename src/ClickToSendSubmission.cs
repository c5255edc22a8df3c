/*
 * Uploads the current user level with the account name and its stored server id, adding the
 * Overwrite field when overwrite is set. An "exists" reply switches to the overwrite dialog. A
 * numeric reply is stored as the level's new id and a success message is shown. Any other reply
 * shows a connection error.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToSendSubmission : MonoBehaviour
{
    public GameObject messagedialog;
    
    public GameObject overwriteDialog;
    
    public DynamicText message;
    public bool overwrite;
    public int levelid;
    
    public virtual void  Start (){
    }
    
    public virtual void  Update (){
    }
    
    public virtual IEnumerator  OnMouseDown (){
    	
    // Levels of 65536 characters or more are refused before any request is sent. For example, a
    // 70000-character level is reported as 68kb, because the integer division truncates before
    // Mathf.Round.
    if (Globals.userlevels[Globals.currentuserlevel].Length < 65536){ 
        WWWForm form = new WWWForm();
        form.AddField("Username",Globals.useraccount);
        form.AddField("LevelData",Globals.userlevels[Globals.currentuserlevel]);
        // An id of 0 is replaced by 999999999, and that value stays in Globals as the level's id
        // until a numeric reply replaces it.
        if (Globals.userlevelsids[Globals.currentuserlevel] == 0) Globals.userlevelsids[Globals.currentuserlevel] = 999999999;
        form.AddField("id",Globals.userlevelsids[Globals.currentuserlevel]);
        if (overwrite)  form.AddField("Overwrite",1);

        string url = "http://www.levelserver.example/jrlevelsubmitpp.asp";
        WWW www = new WWW(url, form);
        yield return www;      
        print(www.text);   
        if (www.text=="exists") {
            overwriteDialog.SetActive(true);
            // Hiding the parent closes the dialog that contains this button.
            transform.parent.gameObject.SetActive(false);
        } else if (int.TryParse(www.text, out int newid)){
            messagedialog.SetActive(true);
            message.SetText("Your level has been submitted.\nTo play it, click on 'player-made\nlevels' from the main menu");
            transform.parent.gameObject.SetActive(false);
            Globals.userlevelsids[Globals.currentuserlevel] = newid;
        } else ShowErrorMessage("There was a problem\nconnecting to the server.\nplease try again");
     } else ShowErrorMessage("sorry, your level is too big to submit. The\nmax level size is 64kb. your level is " + Mathf.Round(Globals.userlevels[Globals.currentuserlevel].Length/1024) + "kb.\ndelete any empty rooms and try again");
    }
    
    public virtual void  ShowErrorMessage ( string tmessage  ){
        messagedialog.SetActive(true);
        message.SetText(tmessage);
    }
    
    public virtual void  Main (){
    }
}
