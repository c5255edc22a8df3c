/*
 * On click, once the player has picked both a difficulty and a rating, sends that vote through
 * SendVote and then asks the level server for the next player-made level under the browse filters
 * held in Globals. If the reply splits into at least seven fields, they are unpacked into Globals
 * (id, rating, plays, author, room codes), the loader coroutine starts and the splash is hidden. A
 * "failure" reply or a shorter one activates trans instead. SendVote posts at most once per level,
 * guarded by Globals' completed-level record, and resets the vote fields afterwards.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToNextLevel : MonoBehaviour
{
	public GameObject splash;
	public LoadPlayerLevel loader;
	public GameObject trans;
	public PlayerLevelNameIntro nameintro;
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual IEnumerator  OnMouseDown (){
		// Both values are reset to zero after a vote, so a click before the player has chosen both
		// does nothing.
		if (Globals.playerleveldifficulty > 0 && Globals.playerlevelrating > 0){
			// Waiting here lets the vote finish and the level be marked complete before
			// playerlevelid is replaced further down.
			yield return StartCoroutine(SendVote());
	        Globals.gravity = 3;
	        WWWForm form = new WWWForm();
	        
	        // The "old" fields send the current level's id, rating or play count, matched to the
	        // sort mode, as the point in the list the next level follows.
	        form.AddField("order",Globals.plsort);
	        form.AddField("difficulty",Globals.pldifficulty);
	        form.AddField("minrating",Globals.plminrating);
	        if (Globals.plsort == "username")            {
	            form.AddField("Username",Globals.plusername);
	            form.AddField("oldplays",Globals.plplays);
	        }
	        if (Globals.plsort == "recent")	form.AddField("oldlevelid",Globals.plid);
	        if (Globals.plsort == "rating")	form.AddField("oldrating",Globals.plrating);
	        if (Globals.plsort == "plays")	form.AddField("oldplays",Globals.plplays);
	        if (Globals.plsort == "search"){
	        	form.AddField("q",Globals.plsearch);
	            form.AddField("oldplays",Globals.plplays);	        	
	        }
	        string url = "http://www.levelserver.example/jrnextlevel.asp";
	        WWW www = new WWW(url, form);
	        yield return www;      
	        print(www.text);  
	        
	        // Fields 3 and 4 of the reply are not read.
	        if (www.text=="failure" || www.text.Split("≤"[0]).Length < 7) trans.SetActive(true); else {
	            var t = www.text.Split("≤"[0]);
	            Globals.plid = t[5];
	            Globals.plrating = t[2];
	            Globals.plplays = t[6];
	            Globals.plusername = t[0];
	            // The room codes arrive as one pipe-separated string.
	            Globals.worldcode = t[1].Split("|"[0]);
	            Globals.firstroom = true;
	            Globals.playerlevelid = int.Parse(Globals.plid);
	            StartCoroutine(loader.LoadLevel());
	            splash.SetActive(false);
	            nameintro.i = 200;
	        }
		
		}
	}
	
	
	public virtual IEnumerator  SendVote (){
		// Levels already marked complete are not voted on again. The mark is written after the
		// post whatever the server replies.
		if (!Globals.PlayerLevelIsComplete(Globals.playerlevelid + "")) {
	    	WWWForm vform = new WWWForm();

			vform.AddField("LevelID",Globals.playerlevelid);
	        vform.AddField("Rating",Globals.playerlevelrating);
	        vform.AddField("Difficulty",Globals.playerleveldifficulty);    
	        
		    	
	        string vurl = "http://www.levelserver.example/jrlevelvote.asp";
	        WWW vwww = new WWW(vurl, vform);
	        yield return vwww;
	        print(vwww.text);
	        Globals.playerleveldifficulty=0;
	        Globals.playerlevelrating = 0;		
			Globals.CompletePlayerLevel(Globals.playerlevelid + "");
    	}
	}
	
	
	public virtual void  Main (){
	}
}
