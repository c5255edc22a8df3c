/*
 * A login text field that takes typed keys, or the on-screen keyboard's text, while listen is set.
 * Clicking it toggles listening and switches listening off on every field in otherinputs, so only
 * one field takes input at a time. Each frame it draws the text masked or plain in black, draws a
 * grey placeholder when the field is empty and idle, and pulses the alpha while it is listening.
 */
using UnityEngine;
using System;

[Serializable]
public class LoginText : MonoBehaviour {

	DynamicText dt;
	TouchScreenKeyboard keyboard;

	public bool listen;
	public string text;
	public string placeholdermessage;
	float i;
	public LoginText[] otherinputs;
	public bool password;

	public virtual void Start () {
		text = string.Empty;
		dt = (DynamicText) GetComponent ( typeof ( DynamicText ) );
	}

	public virtual void Update () {
		if ( listen ) {
			foreach ( char c in Input.inputString ) {
				int ascii = c;
				if ( c == "\b" [0] ) {
					if ( text.Length != 0 )
						text = text.Substring ( 0, text.Length - 1 );
				}
				else if ( ( ascii >= 32 ) && ( ascii <= 0x7a ) && ( text.Length < 20 ) ) {
					text += c;
				}
			}
			i += 0.1f;
			// Alpha swings between 0.25 and 0.75, with the phase advancing 0.1 per frame.
			dt.color.a = 0.5f + ( Mathf.Sin ( i ) * 0.25f );
		}
		else
			dt.color.a = 1;
		// The text is cut to 12 characters here, so the 20-character typing limit never shows.
		// Text read from the on-screen keyboard is cut the same way.
		if ( text.Length > 12 )
			text = text.Substring ( 0, 12 );
		string pass = string.Empty;
		for ( int i = 0 ; i < text.Length ; i++ )
			pass += "*";
		if ( text.Length > 0 ) {
			if ( password )
				dt.SetText ( pass );
			else
				dt.SetText ( text );
			dt.color.r = 0;
			dt.color.g = 0;
			dt.color.b = 0;
		}
		else if ( !listen ) {
			dt.SetText ( this.placeholdermessage );
			dt.color.r = 0.75f;
			dt.color.g = 0.75f;
			dt.color.b = 0.75f;
		}
		else
			dt.SetText ( string.Empty );
		// Closing the on-screen keyboard ends listening.
		if ( ( keyboard != null ) && keyboard.done )
			listen = false;
	}

	public virtual void OnMouseDown () {
		if ( listen ) {
			listen = false;
		}
		else {
			listen = true;
			int i = 0;
			while ( i < otherinputs.Length )
				otherinputs[i++].listen = false;
			keyboard = TouchScreenKeyboard.Open ( text, TouchScreenKeyboardType.Default );
		}
	}

	public virtual void OnGUI () {
		if ( ( keyboard != null ) && listen )
			text = keyboard.text;
	}
}
