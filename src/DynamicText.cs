/*
 * Holds a text and a color; GetText turns a null text into an empty string.
 */
using UnityEngine;

[System.Serializable]
public class DynamicText : MonoBehaviour
{
	public string text = string.Empty;

	public Color color = Color.white;

	public string GetText ()
	{
		return text ?? string.Empty;
	}

	public void SetText (string input)
	{
		text = input;
	}
}
