/*
 * If both difficulty and rating are set, posts them as the vote for the current player level and
 * then activates trans. The post happens at most once per level, guarded by Globals' completed
 * record. The vote fields are reset whether or not a post was made.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickToPlayerLevelMenu : MonoBehaviour
{
	public GameObject trans;
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual IEnumerator  OnMouseDown (){
		
		if (Globals.playerleveldifficulty > 0 && Globals.playerlevelrating > 0){
			if (!Globals.PlayerLevelIsComplete(Globals.playerlevelid + "")) {
		    	WWWForm form = new WWWForm();
	
				form.AddField("LevelID",Globals.playerlevelid);
		        form.AddField("Rating",Globals.playerlevelrating);
		        form.AddField("Difficulty",Globals.playerleveldifficulty);    
		        
			    	
		        string url = "http://www.levelserver.example/jrlevelvote.asp";
		        WWW www = new WWW(url, form);
		        // The level is marked complete once any reply arrives, whatever its content.
		        yield return www;
		        print(www.text);
				Globals.CompletePlayerLevel(Globals.playerlevelid + "");
	    	}
			trans.SetActive(true);
			Globals.playerleveldifficulty=0;
			Globals.playerlevelrating = 0;
		}
	}
	
	
	public virtual void  Main (){
	}
}
