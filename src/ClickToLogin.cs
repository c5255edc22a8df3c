/*
 * Login button. It lowercases both fields and rejects empty ones with a message. Otherwise it
 * posts them to the server and shows success or an error based on the reply text.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToLogin : MonoBehaviour
{
	public LoginText username;

	public LoginText password;

	public GameObject messagedialog;

	public DynamicText messagetext;

	public GameObject logindialog;

	public GameObject successdialog;

	public DynamicText successtext;

	public ClickToLogin()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		username.text = username.text.ToLower();
		password.text = password.text.ToLower();
		if (username.text.Length < 1) ShowErrorMessage("Please enter a username");
		else
		{
			if (password.text.Length < 1) ShowErrorMessage("Please enter a password");
			else
			{
				StartCoroutine(Login());
			}
		}
	}

	/// <summary>
	/// Shows the message dialog and hides the login dialog, so only one of them is visible at a
	/// time.
	/// </summary>
	public virtual void ShowErrorMessage(string text)
	{
		messagedialog.SetActive(true);
		messagetext.SetText(text);
		logindialog.SetActive(false);
	}

	/// <summary>
	/// Sends the username and password as form fields and waits for the request to finish before
	/// reading the reply.
	/// </summary>
	public virtual IEnumerator Login()
	{
		WWWForm form = new WWWForm();
		form.AddField("username", username.text);
		form.AddField("password", password.text);
		string url = "https://www.game-server.example/jruserlogin.asp";
		WWW www = new WWW(url, form);
		yield return www;
		// Only the exact reply "success" logs in and stores the name in Globals.useraccount.
		// "failure" means a wrong password, and any other reply, including an empty one, is
		// reported as a connection problem.
		if (www.text == "success")
		{
			successdialog.SetActive(true);
			successtext.SetText("You are now logged\nin as " + username.text);
			logindialog.SetActive(false);
			Globals.useraccount = username.text;
		}
		else
		{
			if (www.text == "failure") ShowErrorMessage("Incorrect password"); else ShowErrorMessage("There was a problem\nconnecting to the server.\nplease try again");
		}
	}

	public virtual void Main()
	{
	}
}
