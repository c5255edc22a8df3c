/*
 * Replaces the first pipe-separated field of the current user level with the entry text, rejoins
 * the fields, saves all user levels, and clears nameset on every ClickToEditLevel under levellist.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ClickToRenameLevel : MonoBehaviour
{
	public DynamicText entrytext;
	public GameObject levellist;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnMouseDown (){
		string level = Globals.userlevels[Globals.currentuserlevel];
		string[] level2 = level.Split("|"[0]);
		level2[0] = entrytext.GetText();
		level = String.Empty;
		// Pipes are placed only between fields, so "old|a|b" becomes "new|a|b".
		for (int i=0;i<level2.Length;i++) level += level2[i] + (i < level2.Length - 1 ? "|" : String.Empty);
		Globals.userlevels[Globals.currentuserlevel] = level;
		Globals.SaveUserLevels();
        Component[] components = levellist.GetComponentsInChildren(typeof(ClickToEditLevel));
        foreach (ClickToEditLevel ua in components) ua.nameset = false;
	}
	
	public virtual void  Main (){
	}
}
