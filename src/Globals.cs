/*
 * Keeps game-wide state in static fields that scripts read and write directly. It also stores the
 * level-completion lists and the user level lists in PlayerPrefs. Each of the four completion
 * lists has a Save method that joins the array with '|' under its own key, and a Load method that
 * splits it back. The check methods reload from PlayerPrefs before searching. The Complete methods
 * instead append to the in-memory array and save the whole array, so a list must be loaded first
 * (for example by a check call), or the save replaces the stored entries with only what is in
 * memory.
 */
using UnityEngine;
using System;

[Serializable]
public class Globals : MonoBehaviour
{
	[NonSerialized]
	public static bool free;
	
	[NonSerialized]
	public static bool pp;
	
	[NonSerialized]
	public static bool currentlyPlayingXL;
	
	[NonSerialized]
	public static bool deleting;
	
	[NonSerialized]
	public static bool build;
	
	[NonSerialized]
	public static string[] buildcode;
	
	[NonSerialized]
	public static bool testing;
	
	/// <summary>
	/// Set by GuyCode.Restart and HardRestart. GuyCode re-applies its spawn state every frame while
	/// this is true and clears it two frames later.
	/// </summary>
	[NonSerialized]
	public static bool reset;
	
	[NonSerialized]
	public static bool delete;
	
	[NonSerialized]
	public static string extra;
	
	[NonSerialized]
	public static bool saveblocks;
	
	[NonSerialized]
	public static bool firstroom;
	
	[NonSerialized]
	public static Vector2 lastchange;
	
	[NonSerialized]
	public static string useraccount;
	
	[NonSerialized]
	public static bool finaltest;
	
	[NonSerialized]
	public static bool warningshown;
	
	[NonSerialized]
	public static string interruptedscene;
	
	[NonSerialized]
	public static bool showad = true;
	
	[NonSerialized]
	public static bool kongregate;
	
	[NonSerialized]
	public static bool stillCamera;
	
	[NonSerialized]
	public static bool is43;
	
	[NonSerialized]
	public static bool touchscreen;
	
	[NonSerialized]
	public static int playerlevelrating;
	
	[NonSerialized]
	public static int playerleveldifficulty;
	
	/// <summary>
	/// While true, GuyCode zeroes the target horizontal speed, ignoring both keyboard and mouse
	/// input.
	/// </summary>
	[NonSerialized]
	public static bool stopmoving;
	
	[NonSerialized]
	public static string plid;
	
	[NonSerialized]
	public static string plsort;
	
	[NonSerialized]
	public static string plrating;
	
	[NonSerialized]
	public static string pldifficulty;
	
	[NonSerialized]
	public static string plplays;
	
	[NonSerialized]
	public static string plsearch;
	
	[NonSerialized]
	public static string plusername;
	
	[NonSerialized]
	public static bool shutmessages;
	
	[NonSerialized]
	public static int playerlevelid;
	
	[NonSerialized]
	public static int currentuserlevel;
	
	[NonSerialized]
	public static int blockid;
	
	[NonSerialized]
	public static int keys;
	
	[NonSerialized]
	public static int typeselected = -1;
	
	[NonSerialized]
	public static bool xl = true;
	
	[NonSerialized]
	public static bool playing = true;
	
	/// <summary>
	/// Room coordinate. GuyCode.ChangeRoom adds the exit direction to it and indexes worldcode with
	/// x + y * 10.
	/// </summary>
	[NonSerialized]
	public static Vector2 currentlevel = new Vector2(10, 10);
	
	/// <summary>
	/// A null or empty entry marks a position with no room, and ChangeRoom refuses to move into it.
	/// </summary>
	[NonSerialized]
	public static string[] worldcode = new string[400];
	
	/// <summary>
	/// Used directly as the player's Rigidbody2D gravityScale, so its sign picks which way is down.
	/// GuyCode treats zero like a negative value.
	/// </summary>
	[NonSerialized]
	public static int gravity = 3;
	
	[NonSerialized]
	public static string leveltoload = "tutoriallevel";
	
	[NonSerialized]
	public static int currentworld = 1;
	
	[NonSerialized]
	public static int currentppworld = 1;
	
	[NonSerialized]
	public static int currentxlworld = 1;
	
	[NonSerialized]
	public static string[] levelscomplete = new string[0];
	
	[NonSerialized]
	public static string[] playerlevelscomplete = new string[0];
	
	[NonSerialized]
	public static string[] pplevelscomplete = new string[0];
	
	[NonSerialized]
	public static string[] xllevelscomplete = new string[0];
	
	[NonSerialized]
	public static bool music = true;
	
	/// <summary>
	/// Flipped by each GraphicsButton click and read back by that button every frame for its label.
	/// </summary>
	[NonSerialized]
	public static bool highgraphics = true;
	
	[NonSerialized]
	public static bool tooltip = true;
	
	[NonSerialized]
	public static bool frommenu = true;
	
	[NonSerialized]
	public static bool whiteflash = true;
	
	[NonSerialized]
	public static string plminrating = "0";
	
	[NonSerialized]
	public static string[] userlevels = new string[0];
	
	/// <summary>
	/// Has 256 slots. SaveUserLevels writes every slot, and LoadUserLevels fills slots by index
	/// without shrinking the array.
	/// </summary>
	[NonSerialized]
	public static int[] userlevelsids = new int[256];
	
	[NonSerialized]
	public static bool[] spacetaken = new bool[1829];
	
	/// <summary>
	/// GuyCode copies resetfans into this on reset, and sets both to true on a room change or a
	/// hard restart.
	/// </summary>
	[NonSerialized]
	public static bool fans = true;
	
	[NonSerialized]
	public static bool resetfans = true;
	
	[NonSerialized]
	public static UnityScript.Lang.Array unconfirmedkeys = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array roomconfirmedkeys = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array levelconfirmedkeys = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array unconfirmeddoors = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array roomconfirmeddoors = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array levelconfirmeddoors = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static string oldPreviousSearchData = string.Empty;
	
	[NonSerialized]
	public static string previousSearchData = string.Empty;

	public static bool LevelComplete (string levelname)
	{
		// Reloads from PlayerPrefs first, so the answer reflects the stored list. When the page
		// flag is set, this load also submits the count.
		LoadLevelsComplete();
		for (int i = 0; i<levelscomplete.Length; i++){
			if (levelname == levelscomplete[i]) return true;
		}
		return false;
	}

	public static void CompleteLevel (string levelname)
	{
		// A name already in the list leaves the list unchanged and skips saving. Otherwise the
		// array is copied into one a slot longer and saved at once, e.g. ["a","b"] plus "c" gives
		// ["a","b","c"].
		bool found = false;
		foreach (string s in levelscomplete) {
			if (levelname == s)
				found = true;
		}
		
		if (!found)
		{
			string[] template = new string[levelscomplete.Length + 1];
			for (int i = 0; i<levelscomplete.Length; i++) template[i] = levelscomplete[i];
			template[template.Length-1] = levelname;
			levelscomplete = template;
			SaveLevelsComplete();
		}
		
		// Runs even when the name was a duplicate, sending the current list length to the host
		// page through Application.ExternalCall.
		if (kongregate) Application.ExternalCall("kongregate.stats.submit","LevelsComplete",levelscomplete.Length);
	}

	/// <summary>
	/// Same append-and-save steps as CompleteLevel, applied to playerlevelscomplete, without the
	/// stat submission.
	/// </summary>
	public static void CompletePlayerLevel (string levelname)
	{
		bool found = false;
		foreach (string s in playerlevelscomplete) {
			if (levelname == s)
				found = true;
		}
		
		if (!found)
		{
			string[] template = new string[playerlevelscomplete.Length + 1];
			for (int i = 0; i<playerlevelscomplete.Length; i++) template[i] = playerlevelscomplete[i];
			template[template.Length-1] = levelname;
			playerlevelscomplete = template;
			SavePlayerLevelsComplete();
		}
	}

	public static bool PlayerLevelIsComplete (string levelname)
	{
		LoadPlayerLevelsComplete();
		for (int i = 0; i<playerlevelscomplete.Length; i++){
			if (levelname == playerlevelscomplete[i]) return true;
		}
		return false;
	}

	public static bool PPLevelIsComplete (string levelname)
	{
		LoadPPLevelsComplete();
		for (int i = 0; i<pplevelscomplete.Length; i++){
			if (levelname == pplevelscomplete[i]) return true;
		}
		return false;
	}

	/// <summary>
	/// Same steps as CompletePlayerLevel, applied to pplevelscomplete and its own key.
	/// </summary>
	public static void CompletePPLevel (string levelname)
	{
		bool found = false;
		foreach (string s in pplevelscomplete) {
			if (levelname == s)
				found = true;
		}
		
		if (!found)
		{
			string[] template = new string[pplevelscomplete.Length + 1];
			for (int i = 0; i<pplevelscomplete.Length; i++) template[i] = pplevelscomplete[i];
			template[template.Length-1] = levelname;
			pplevelscomplete = template;
			SavePPLevelsComplete();
		}
	}

	public static bool PPIsComplete (string levelname)
	{
		return true;
	}

	public static bool XLLevelIsComplete (string levelname)
	{
		LoadXLLevelsComplete();
		for (int i = 0; i<xllevelscomplete.Length; i++){
			if (levelname == xllevelscomplete[i]) return true;
		}
		return false;
	}

	/// <summary>
	/// Same steps as CompletePlayerLevel, applied to xllevelscomplete and its own key.
	/// </summary>
	public static void CompleteXLLevel (string levelname)
	{
		bool found = false;
		foreach (string s in xllevelscomplete) {
			if (levelname == s)
				found = true;
		}
		
		if (!found)
		{
			string[] template = new string[xllevelscomplete.Length + 1];
			for (int i = 0; i<xllevelscomplete.Length; i++) template[i] = xllevelscomplete[i];
			template[template.Length-1] = levelname;
			xllevelscomplete = template;
			SaveXLLevelsComplete();
		}
	}

	public static bool XLIsComplete (string levelname)
	{
		return true;
	}

	public static void SaveUserLevels ()
	{
		string template = string.Empty;
		// Each entry is followed by '≥' and the final separator is cut off, so ["a","b"] becomes
		// "a≥b". An empty array stores an empty string.
		for (int i = 0; i<userlevels.Length; i++) template += userlevels[i] + "≥";
		if (template.Length > 0) template = template.Substring(0,template.Length-1);
		PlayerPrefs.SetString("userlevels",template);
		
		template = string.Empty;
		// Every slot is written, with unused ones as 0, so the stored id string always has as many
		// entries as the array.
		for (int i = 0; i<userlevelsids.Length; i++) template += userlevelsids[i] + "≥";
		if (template.Length > 0) template = template.Substring(0,template.Length-1);
		PlayerPrefs.SetString("userlevelsids",template);
	}

	public static void LoadUserLevels ()
	{
		// An empty stored value gives an empty array rather than the single empty element Split
		// would return.
		if (PlayerPrefs.GetString("userlevels").Length > 0) userlevels = PlayerPrefs.GetString("userlevels").Split('≥');
		else userlevels = new string[0];
		
		if (PlayerPrefs.GetString("userlevelsids").Length > 0)
		{
			string[] stringids = PlayerPrefs.GetString("userlevelsids").Split('≥');
			// int.Parse throws on a non-numeric entry, and a stored list longer than userlevelsids
			// throws on the index. Slots past the stored count keep their previous values.
			for (int i = 0; i<stringids.Length; i++) userlevelsids[i] = int.Parse(stringids[i]);
		}
		else userlevelsids = new int[256];
	}

	public static void SaveLevelsComplete ()
	{
		string template = string.Empty;
		// The length check keeps Substring from running on an empty string, where cutting the last
		// separator would ask for length -1.
		if (levelscomplete.Length > 0)
		{
			for (int i = 0; i<levelscomplete.Length; i++) template += levelscomplete[i] + "|";
			template = template.Substring(0,template.Length-1);
		}
		PlayerPrefs.SetString("levelscomplete",template);
	}

	public static void LoadLevelsComplete ()
	{
		// Split on an empty string would yield one empty name, so an empty stored value becomes an
		// empty array instead.
		if (PlayerPrefs.GetString("levelscomplete").Length > 0) levelscomplete = PlayerPrefs.GetString("levelscomplete").Split('|');
		else levelscomplete = new string[0];
		
		if (kongregate) Application.ExternalCall("kongregate.stats.submit","LevelsComplete",levelscomplete.Length);
	}

	public static void SavePlayerLevelsComplete ()
	{
		string template = string.Empty;
		if (playerlevelscomplete.Length > 0)
		{
			for (int i = 0; i<playerlevelscomplete.Length; i++) template += playerlevelscomplete[i] + "|";
			template = template.Substring(0,template.Length-1);
		}
		PlayerPrefs.SetString("playerlevelscomplete",template);
	}

	public static void LoadPlayerLevelsComplete ()
	{
		if (PlayerPrefs.GetString("playerlevelscomplete").Length > 0) playerlevelscomplete = PlayerPrefs.GetString("playerlevelscomplete").Split('|');
		else playerlevelscomplete = new string[0];
	}

	public static void SavePPLevelsComplete ()
	{
		string template = string.Empty;
		if (pplevelscomplete.Length > 0)
		{
			for (int i = 0; i<pplevelscomplete.Length; i++) template += pplevelscomplete[i] + "|";
			template = template.Substring(0,template.Length-1);
		}
		PlayerPrefs.SetString("pplevelscomplete",template);
	}

	public static void LoadPPLevelsComplete ()
	{
		if (PlayerPrefs.GetString("pplevelscomplete").Length > 0) pplevelscomplete = PlayerPrefs.GetString("pplevelscomplete").Split('|');
		else pplevelscomplete = new string[0];
	}

	public static void SaveXLLevelsComplete ()
	{
		string template = string.Empty;
		if (xllevelscomplete.Length > 0)
		{
			for (int i = 0; i<xllevelscomplete.Length; i++) template += xllevelscomplete[i] + "|";
			template = template.Substring(0,template.Length-1);
		}
		PlayerPrefs.SetString("xllevelscomplete",template);
	}

	public static void LoadXLLevelsComplete ()
	{
		if (PlayerPrefs.GetString("xllevelscomplete").Length > 0) xllevelscomplete = PlayerPrefs.GetString("xllevelscomplete").Split('|');
		else xllevelscomplete = new string[0];
	}

	/// <summary>
	/// Clears and saves the main, pp and xl lists. playerlevelscomplete and the user level lists
	/// keep their stored values.
	/// </summary>
	public static void ClearProgress ()
	{
		levelscomplete = new string[0];
		SaveLevelsComplete();
	
		pplevelscomplete = new string[0];
		SavePPLevelsComplete();
		
		xllevelscomplete = new string[0];
		SaveXLLevelsComplete();
	}

	public void Start ()
	{
	}

	public void Update ()
	{
	}
}
