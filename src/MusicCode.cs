/*
 * Persists across scene loads and crossfades when musictype changes: the fade level drops 0.02 per
 * frame to zero, the clip at that index starts, and the level climbs back to one. Output volume is
 * that level times volume, or zero when Globals.music is off.
 */
using System;
public class MusicCode : UnityEngine.MonoBehaviour
{
	public int musictype;
	
	public UnityEngine.AudioClip[] music;
	
	object oldmusic;
	
	UnityEngine.AudioSource al;
	
	private int transfer = 1;
	
	private float i;
	
	public float volume = 1;
	
	public virtual void Start()
	{
		this.al = (UnityEngine.AudioSource)this.GetComponent(typeof(UnityEngine.AudioSource));
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void Update()
	{
		// oldmusic starts null and i starts at 0, so the first frame starts the first clip right
		// away.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.musictype, this.oldmusic))
		{
			this.oldmusic = this.musictype;
			this.transfer = 0;
		}
		if (this.transfer == 0)
		{
			this.i = this.i - 0.02f;
			if (!(this.i >= 0))
			{
				this.i = 0;
				this.transfer = 1;
				this.al.clip = this.music[this.musictype];
				this.al.Play();
			}
		}
		if (this.transfer == 1)
		{
			this.i += 0.02f;
			if (!(this.i <= 1))
			{
				this.i = 1;
				this.transfer = 2;
			}
		}
		if (Globals.music)
		{
			this.al.volume = this.i * this.volume;
		}
		else
		{
			this.al.volume = 0;
		}
	}
	
	public virtual void Main()
	{
	}
}
