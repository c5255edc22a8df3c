/*
 * Joins every room code in Globals.worldcode with '|' separators and puts the result on the system
 * clipboard.
 */
using UnityEngine;

[System.Serializable]
public class ClickToCopyLevelCode : MonoBehaviour
{
	public ClickToCopyLevelCode()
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
		string s = string.Empty;
		for (int i = 0; i < Globals.worldcode.Length; i++)
		{
			s += Globals.worldcode[i];
			// No separator follows the last entry, so three rooms a, b and c give "a|b|c".
			s += i >= Globals.worldcode.Length - 1 ? string.Empty : "|";
		}
		GUIUtility.systemCopyBuffer = s;
	}

	public virtual void Main()
	{
	}
}
