using System;
using System.Collections;
using Boo.Lang.Runtime;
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
		string[] array = text.Split("~"[0]);
		string text2 = string.Empty;
		int num = 0;
		while (num < array.Length)
		{
			text2 = RuntimeServices.op_Addition(text2, RuntimeServices.op_Addition(array[num], "\n"));
			num++;
		}
		return text2;
	}

	public virtual void Main()
	{
	}
}
