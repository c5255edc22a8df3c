/*
 * Downloads a reply from a web address when the object starts and shows it as a title and a
 * message. If the request fails or the reply has no "|", it hides itself and shows the mainad
 * object instead.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GetMessage : MonoBehaviour
{
	public DynamicText title;

	public DynamicText message;

	public GameObject mainad;

	public virtual IEnumerator Start()
	{
		string url = "http://www.messages.example/jrmessage.asp";
		WWW www = new WWW(url);
		yield return www;
		print(www.text);
		if (www.error == null && www.text.IndexOf("|") > -1)
		{
			// Text before the first "|" is the title and the part after it is the message, so
			// anything after a second "|" is dropped.
			title.SetText(www.text.Split("|"[0])[0]);
			message.SetText(Unescape(www.text.Split("|"[0])[1]));
		}
		else
		{
			gameObject.SetActive(false);
			mainad.SetActive(true);
		}
	}

	public virtual void Update()
	{
	}

	public virtual string Unescape(string text)
	{
		// Every "~" becomes a line break, plus one at the end, so "a~b" turns into "a\nb\n".
		string[] lines = text.Split("~"[0]);
		string result = string.Empty;
		int i = 0;
		while (i < lines.Length)
		{
			result = result + lines[i] + "\n";
			i++;
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
