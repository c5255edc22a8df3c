/*
 * Checks the username and the two password entries, then posts the username and password to the
 * server to create an account. A "success" reply shows the success dialog and stores the name in
 * Globals.useraccount. "failure" reports the name as taken, and any other reply is reported as a
 * connection problem. Every error hides the register dialog and shows the message dialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToRegister : MonoBehaviour
{
	public LoginText username;
	public LoginText password;
	public LoginText password2;
	
	public GameObject messagedialog;
	public DynamicText messagetext;
	
	public GameObject registerdialog;
	public GameObject successdialog;
	public DynamicText successtext;
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		 		
	}
	
	public virtual void  OnMouseDown (){
		// All three fields are lowercased in place before checking and sending, so passwords that
		// differ only in case count as matching.
		username.text = username.text.ToLower();
		password.text = password.text.ToLower();
		password2.text = password2.text.ToLower();
		// The checks run in order and only the first failure is shown; for example, an empty
		// username hides any password problem.
		if (username.text.Length < 1) ShowErrorMessage("Please enter a username"); else if (password.text.Length < 1) ShowErrorMessage("Please enter a password"); else if (password2.text.Length < 1) ShowErrorMessage("Please retype your password"); else if (password.text != password2.text) ShowErrorMessage("The two passwords you\nentered do not match!"); else StartCoroutine(Register());
	}
	
	
	public virtual void  ShowErrorMessage ( string text  ){
		messagedialog.SetActive(true);
		messagetext.SetText(text);
		registerdialog.SetActive(false);
	}
	
	public virtual IEnumerator  Register (){
        WWWForm form = new WWWForm();
        form.AddField("username",username.text);
        form.AddField("password",password.text);
        string url = "https://www.levelserver.example/jrusersubmit.asp";
        WWW www = new WWW(url, form);
        yield return www;
       
        if (www.text=="success"){
			successdialog.SetActive(true);
			successtext.SetText("You are now logged\nin as " + username.text);
			registerdialog.SetActive(false);
			Globals.useraccount = username.text;
			
		}
		else if (www.text=="failure") ShowErrorMessage("Sorry, the username\n" + username.text + " is already taken"); else ShowErrorMessage("There was a problem\nconnecting to the server.\nplease try again");
	}
	
	public virtual void  Main (){
	}
}
