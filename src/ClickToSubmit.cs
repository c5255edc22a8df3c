/*
 * On click, opens one of three dialogs: the no-submit dialog in the free build, the test-first
 * dialog when a user account is set, and the create-account dialog otherwise.
 */
using UnityEngine;

[System.Serializable]
public class ClickToSubmit : MonoBehaviour
{
	public GameObject createaccountdialog;
	public GameObject testfirstdialog;
	public GameObject nosubmitdialog;

	void Start ()
	{
		

	}

	void Update ()
	{
		
	}

	void OnMouseDown ()
	{
		if (Globals.free)
			nosubmitdialog.SetActive (true);
		else {
			// Concatenating with an empty string turns a null account into "", so the length check
			// covers null as well.
			string a = string.Empty + Globals.useraccount;
			if (a.Length > 0) {
				testfirstdialog.SetActive (true);
			} else {
				createaccountdialog.SetActive (true);
			}
		}
	}
	

	
	
	
}
