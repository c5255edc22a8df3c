/*
 * Fills one row of a level list and reacts to taps on it. Init stores the level data and shows the
 * name, creator, rating, vote count and a difficulty word. OnMouseDown records the pointer height
 * so that OnMouseUp can ignore drags. A tap that moves less than 0.2 world units posts the level
 * id to a remote endpoint, then calls RL on the camera's PopulateListCode.
 */
using System;
public class ModListEntryCode : UnityEngine.MonoBehaviour
{
	public DynamicText nametext;
	
	public DynamicText creatortext;
	
	public DynamicText ratingtext;
	
	public DynamicText votestext;
	
	public DynamicText difficultytext;
	
	private int id;
	
	private float starty;
	
	private string leveldata;
	
	private string lrating;
	
	private string plays;
	
	private string username;
	
	public virtual void Start()
	{
	}
	
	public virtual void Init(string name, string creator, string rating, string votes, string difficulty, string levelid, string ldata, string lplays)
	{
		this.plays = lplays;
		this.lrating = rating;
		this.leveldata = ldata;
		this.nametext.SetText(name);
		this.creatortext.SetText(creator);
		this.username = creator;
		float trating = System.Single.Parse(rating, System.Globalization.CultureInfo.InvariantCulture);
		// Rounds to two decimals, then pads to four characters: 4 becomes "4", then "4.", then
		// "4.00", and 3.5 becomes "3.50".
		trating = UnityEngine.Mathf.Round(trating * 100) / 100;
		string ratest = ( trating + System.String.Empty );
		if (ratest.Length == 1)
		{
			ratest = ( ratest + "." );
		}
		for (; ratest.Length < 4; )
		{
			ratest = ( ratest + "0" );
		}
		this.ratingtext.SetText(ratest);
		this.votestext.SetText(( votes + " votes" ));
		float diff = System.Single.Parse(difficulty, System.Globalization.CultureInfo.InvariantCulture);
		// Each threshold is an inclusive upper bound, so 2.5 reads medium and anything above 4
		// reads expert.
		this.difficultytext.SetText(diff <= 4 ? (diff <= 3 ? (diff <= 2 ? (diff <= 1 ? "basic" : "easy") : "medium") : "hard") : "expert");
		this.id = System.Int32.Parse(levelid);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnMouseDown()
	{
		this.starty = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y;
	}
	
	public virtual System.Collections.IEnumerator OnMouseUp()
	{
		UnityEngine.MonoBehaviour.print(this.leveldata);
		UnityEngine.MonoBehaviour.print(this.id);
		// A vertical move of 0.2 units or more between press and release counts as a scroll, not a
		// tap.
		if (Math.Abs(this.starty - UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y) >= 0.2f)
		{
			yield break;
		}
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", this.id);
		string url = "https://www.levelserver.example/jrdeletelevel.asp";
		UnityEngine.WWW www = new UnityEngine.WWW(url, form);
		yield return www;
		UnityEngine.MonoBehaviour.print(www.text);
		UnityEngine.MonoBehaviour.print("deleted");
		((PopulateListCode)UnityEngine.Camera.main.gameObject.GetComponent(typeof(PopulateListCode))).RL();
	}
	
	public virtual void Main()
	{
	}
}
