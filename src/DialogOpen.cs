/*
 * Opens message dialogs. Open shows a ready-to-submit prompt that names the current user level
 * from the first '|' field of its string. GenericOpen shows the given text.
 */
using UnityEngine;

[System.Serializable]
public class DialogOpen : MonoBehaviour
{

	public GameObject messagedialog, genericmessagedialog;
	public DynamicText message, genericmessage;

	void Start ()
	{

	}

	void Update ()
	{

	}

	public void Open ()
	{
		messagedialog.SetActive (true);
		// Assumes currentuserlevel is a valid index into userlevels.
		string a = Globals.userlevels [Globals.currentuserlevel];
		string[] mm = a.Split ("|" [0]);
		print (a);
		message.SetText ("Congratulations! Your level\n" + mm [0] + " is ready to submit.\nSubmit now?");
	}

	public void GenericOpen (string message)
	{
		genericmessagedialog.SetActive (true);
		genericmessage.SetText (message);
	}
	

}
