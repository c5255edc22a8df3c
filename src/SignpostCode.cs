/*
 * Shows a sign's message in a pop-up bubble and, outside test or play mode, lets the message be
 * typed in. During test or play the bubble flies in when the object named "Guy" is within 0.5
 * units and flies out otherwise. The message is lowercased and masked by Censor, then wrapped by
 * WordWrap. WordWrap sets lines and maxlinelength, which size the background and text rect, so it
 * must run before them. SetOffset then moves the bubble to keep it on screen.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
[System.Serializable]
public class SignpostCode : MonoBehaviour
{
	/// <summary>
	/// Its offset is what SetOffset writes to place the bubble relative to the sign.
	/// </summary>
	private Bob messageObject;
	public string message;
	public TextMeshPro messageText;
	private int lines;
	public SpriteRenderer bg;
	public int maxlinelength;
	public bool showing;
	private GameObject guy;
	[Range(1, 40)]
	public int maxCharactersPerLine = 23;

	private float extra = 2.35f;

	/// <summary>
	/// True while the message is the "sign text" placeholder, so the first key pressed clears it.
	/// </summary>
	private bool start = true;

	private bool change;

	public TouchScreenKeyboard keyboard;

	// Use this for initialization
	public virtual void Start()
	{
		messageObject = (Bob)GetComponentInChildren(typeof(Bob));
		guy = GameObject.Find("Guy");
		messageText = (TextMeshPro)GetComponentInChildren(typeof(TextMeshPro));
		messageText.text = WordWrap(Censor(message));
		bg.size = new Vector2(((extra + maxlinelength) * 0.25f) + 0.2f, (lines*2 * 0.25f) + 0.2f);
		((RectTransform)messageText.GetComponent(typeof(RectTransform))).sizeDelta = bg.size * 0.95f;
		SetOffset();
	}

	public virtual void SetOffset()
	{
		// One line gives an offset of about 1.33 above the sign; each further line adds a third.
		messageObject.offset.y = 1 + (lines / 3F);

		// If the bubble's top edge would pass y 5, it is placed the same distance below the sign
		// instead.
		if (transform.position.y + messageObject.offset.y + (bg.size.y / 2) > 5) { messageObject.offset.y = -1 - (lines / 3F);}
		// Shifts the bubble left or right so neither side passes x 9 or x -9.
		if (transform.position.x + (bg.size.x / 2) > 9) { messageObject.offset.x = 9 - (transform.position.x + (bg.size.x / 2));}
		if (transform.position.x - (bg.size.x / 2) < -9) { messageObject.offset.x = -(transform.position.x - (bg.size.x / 2)) - 9;}
	}
	// Update is called once per frame
	public virtual void Update()
	{
		if (showing) {
			// change is set on the first pass, so in test or play the text is rebuilt only once;
			// in build mode this runs every frame and typed edits show at once.
			if(!change || (!(Globals.testing) && !(Globals.playing))) {
				change = true;
				messageText.text = WordWrap(Censor(message));
				bg.size = new Vector2(((extra+maxlinelength) * 0.25f) + 0.2f, (lines*2 * 0.25f) + 0.2f);
				((RectTransform)messageText.GetComponent(typeof(RectTransform))).sizeDelta = bg.size * 0.95f;

				SetOffset();

				Vector3 popPos = messageText.gameObject.transform.position;
				if (popPos.x > 5.5f) { popPos.x = 5.5f;}
				else if (popPos.x < -5.5f) { popPos.x = -5.5f;}
				if (popPos.y + 1 + (lines / 3F) > 5.4f) { popPos.y = -1 - (lines / 3F) + transform.position.y;}
			}
		}

		float distancefromguy = Vector2.Distance(transform.position, guy.transform.position);

		if (Globals.testing || Globals.playing) {
			if(distancefromguy < 0.5f) {
				ShowText();
			} else {
				HideText();
			}
		} else {
			if (showing) {
			Debug.Log(message);

			// Backspace removes one character, but if the placeholder is still shown it clears the
			// whole message.
			foreach(char c in Input.inputString) {
				int ascii = c;
				if (c == "\b"[0]) {
					if (message.Length != 0) {
						message = message.Substring(0, message.Length - 1);
					}
					if (start) {
						message = string.Empty;
						start = false;
					}
				} else if ((ascii >= 32) && (ascii <= 122) && (message.Length < 140)) { // allow letters and symbols
					if (start) {
						message = string.Empty;
						start = false;
					}
					message += c;
				}
			}
			}
		}
		// A test reset flies the bubble out without the sound HideText plays.
		if (Globals.reset && Globals.testing) {
			if (showing) {
				((Fly)transform.GetChild(0).GetComponent(typeof(Fly))).FlyOut();
				showing = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		// While a touch keyboard is open, its text replaces the message on each GUI event.
		if (keyboard != null) {
			message = keyboard.text;
		}
	}

	public virtual void ShowText()
	{
		if (!showing) {
			// The on-screen keyboard opens only in build mode.
			if (!(Globals.testing || Globals.playing)) {
				keyboard = TouchScreenKeyboard.Open(message);
			}
			((Fly)transform.GetChild(0).GetComponent(typeof(Fly))).FlyIn();
			showing = true;
			((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).signpostup.Play();

			// An empty sign gets placeholder text, and start is set so typing replaces it.
			if (message == string.Empty) {
				message = "sign text";
				start = true;
			}
		}
	}

	public virtual void HideText()
	{
		if (showing) {
			((Fly)transform.GetChild(0).GetComponent(typeof(Fly))).FlyOut();
			showing = false;
			((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).signpostdown.Play();
		}
	}
	public virtual string Censor(string input)
	{
		// All sign text ends up lowercase, not only the matched words.
		input = input.ToLower ();
		// Each listed word keeps its first and last letters and has the letters between them
		// replaced with asterisks.
		string output = input.Replace ("fuck", "f**k")
						.Replace ("shit", "s**t")
						.Replace ("cunt", "c**t")
						.Replace ("nigger", "n****r")
						.Replace ("nigga", "n***a")
						.Replace ("slut", "s**t")
						.Replace ("piss", "p**s")
						.Replace ("whore", "w***e");
		output = output.Replace ("ballsack", "b******k")
						.Replace ("bastard", "b*****d")
						.Replace ("dildo", "d***o")
						.Replace ("buttplug", "b******g")
						.Replace ("bitch", "b***h");
		output = output.Replace ("blowjob", "b*****b")
						.Replace ("dyke", "d**e")
						.Replace ("jizz", "j**z")
						.Replace ("twat", "t**t")
						.Replace ("knobend", "k*****d");
		return output;
	}
	public virtual string WordWrap(string input)
	{
		lines = 1;
		maxlinelength = 0;
		// Each space splits off a word, so two spaces in a row make an empty word that still adds
		// 0.6.
		string[] words = input.Split (" "[0]);
		float charsleft = 0;
		string wrappedtext = string.Empty;
		for (int h = 0; h < words.Length; h++) {
			charsleft += words [h].Length;
			// Each word costs its length plus 0.6 for the space, so "hello world" reaches 11.2.
			charsleft += 0.6f;
			// When the running total reaches maxCharactersPerLine, a line break goes before the
			// word and the count restarts with it.
			if (charsleft < maxCharactersPerLine) {
			} else {
				charsleft = 0;
				wrappedtext += "\n";
				lines++;
				charsleft += words [h].Length;
				charsleft +=  0.6f;
			}
			// A word longer than the limit is split once: the first maxCharactersPerLine
			// characters, a break, then the rest.
			if (words[h].Length > maxCharactersPerLine) {
				int extracharsleft = words[h].Length - maxCharactersPerLine;
				wrappedtext += words[h].Substring(0, maxCharactersPerLine) + "\n" + words[h].Substring(maxCharactersPerLine, extracharsleft) + " ";
				lines++;
				charsleft = extracharsleft + 0.6f;
				maxlinelength = maxCharactersPerLine;
			} else {
				wrappedtext += words [h] + " ";
			}
			if (maxlinelength < charsleft) {
				maxlinelength = (int)charsleft;
			}
		}
		return wrappedtext;
	}
}
