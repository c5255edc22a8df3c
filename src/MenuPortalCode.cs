/// <summary>
/// Runs a level-select portal. At start it darkens two child sprites if the linked level is
/// recorded as complete. Each frame it measures the distance to the object named Guy, captures Guy
/// when close, and pulls him in while shrinking him. After a few captured frames it writes the
/// level name and mode flags to Globals and turns on the loader. Extended-mode portals first clear
/// all pending key and door tracking through the two Remove methods.
/// </summary>
public class MenuPortalCode : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject guy;
	
	private bool grabbed;
	
	private int i;
	
	public string levelName;
	
	public UnityEngine.GameObject loader;
	
	public bool playerPack;
	
	public bool xl;
	
	public virtual void Start()
	{
		guy = UnityEngine.GameObject.Find("Guy");
		// The three completion checks are tried in order and only one is used, so a portal with
		// both playerPack and xl set is judged by the player-pack record alone.
		if (this.playerPack)
		{
			if (Globals.PPLevelIsComplete(this.levelName))
			{
				((UnityEngine.SpriteRenderer)this.transform.GetChild(2).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
				((UnityEngine.SpriteRenderer)this.transform.GetChild(3).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
			}
		}
		else if (this.xl)
		{
			if (Globals.XLLevelIsComplete(this.levelName))
			{
				((UnityEngine.SpriteRenderer)this.transform.GetChild(2).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
				((UnityEngine.SpriteRenderer)this.transform.GetChild(3).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
			}
		}
		else
		{
			if (Globals.LevelComplete(this.levelName))
			{
				((UnityEngine.SpriteRenderer)this.transform.GetChild(2).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
				((UnityEngine.SpriteRenderer)this.transform.GetChild(3).gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
			}
		}
	}
	
	public virtual void Update()
	{
		float a = UnityEngine.Vector2.Distance(this.transform.position, guy.transform.position);
		// Capture starts within 0.5 units, but once grabbed it holds until the distance reaches 1,
		// so a Guy 0.8 away stays captured yet cannot start a capture.
		if (a < 0.5f || this.grabbed && !(a >= 1))
		{
			if (!this.grabbed)
			{
				this.grabbed = true;
				((UnityEngine.AudioSource)this.GetComponent(typeof(UnityEngine.AudioSource))).Play();
			}
			// Closes a quarter of the remaining gap each frame, so 0.4 away becomes 0.3, then
			// 0.225.
			guy.transform.position = guy.transform.position + (this.transform.position - guy.transform.position) / 4;
			// Shrinks x and y a quarter toward zero each frame (1, 0.75, 0.5625); z is left
			// unchanged.
			guy.transform.localScale = guy.transform.localScale + (UnityEngine.Vector3)((UnityEngine.Vector2.zero - (UnityEngine.Vector2)guy.transform.localScale) / 4);
			this.i++;
			// The counter is not reset here, so from the sixth captured frame on these globals are
			// written again every frame while Guy stays captured.
			if (this.i > 5)
			{
				Globals.leveltoload = this.levelName;
				if (this.playerPack)
				{
					Globals.pp = true;
				}
				if (this.xl)
				{
					Globals.currentlyPlayingXL = true;
					this.RemoveUnconfirmedKeys(true, true);
					this.RemoveUnconfirmedDoors(true, true);
					Globals.fans = true;
				}
				if (this.loader)
				{
					this.loader.SetActive(true);
				}
				Globals.firstroom = true;
			}
		}
		else
		{
			this.grabbed = false;
			this.i = 0;
		}
	}
	
	public virtual void RemoveUnconfirmedKeys(bool room, bool level)
	{
		Globals.keys -= Globals.unconfirmedkeys.length;
		Globals.unconfirmedkeys.Clear();
		if (room)
		{
			Globals.keys -= Globals.roomconfirmedkeys.length;
			Globals.roomconfirmedkeys.Clear();
		}
		if (level)
		{
			// With level set, the count ends at zero whatever the subtraction above did.
			Globals.keys = 0;
			Globals.levelconfirmedkeys.Clear();
		}
	}
	
	public virtual void RemoveUnconfirmedDoors(bool room, bool level)
	{
		Globals.keys += Globals.unconfirmeddoors.length;
		Globals.unconfirmeddoors.Clear();
		if (room)
		{
			Globals.keys += Globals.roomconfirmeddoors.length;
			Globals.roomconfirmeddoors.Clear();
		}
		if (level)
		{
			Globals.keys = 0;
			Globals.levelconfirmeddoors.Clear();
		}
	}
	
	public virtual void Main()
	{
	}
	
	public MenuPortalCode()
	{
	}
}
