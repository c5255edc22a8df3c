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
		float a = System.Single.Parse(rating, System.Globalization.CultureInfo.InvariantCulture);
		a = UnityEngine.Mathf.Round(a * 100) / 100;
		string b = ( a + System.String.Empty );
		if (b.Length == 1)
		{
			b = ( b + "." );
		}
		for (; b.Length < 4; )
		{
			b = ( b + "0" );
		}
		this.ratingtext.SetText(b);
		this.votestext.SetText(( votes + " votes" ));
		float c = System.Single.Parse(difficulty, System.Globalization.CultureInfo.InvariantCulture);
		this.difficultytext.SetText(c <= 4 ? (c <= 3 ? (c <= 2 ? (c <= 1 ? "basic" : "easy") : "medium") : "hard") : "expert");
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
		((PopulateListCode)((UnityEngine.GameObject)((PopulateListCode)((UnityEngine.GameObject)((UnityEngine.Camera)UnityEngine.Camera.main).gameObject).GetComponent(typeof(PopulateListCode))).gameObject).GetComponent(typeof(PopulateListCode))).RL();
	}
	
	public virtual void Main()
	{
	}
}
