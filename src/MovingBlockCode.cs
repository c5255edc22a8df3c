/*
 * Moves the inner part of a placed block back and forth between local zero and endpos, and lets
 * the mouse aim that path while the block is unplanted. It reads dragging, planted, selected and
 * offset from the BlockCode two parents up, and clears planted while dragging. Steps are scaled by
 * deltaTime times 50, and each end adds a short pause before the direction reverses. A global
 * reset sends the block home unless it was saved above y 5.4.
 */
using System;
public class MovingBlockCode : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 startpos;
	
	public UnityEngine.Vector2 endpos;
	
	public UnityEngine.Vector2 velocity;
	
	public bool forwards = true;
	
	private int changeforwards = -1;
	
	public float speed = 0.15f;
	
	public bool showline = true;
	
	public UnityEngine.GameObject line;
	
	private BlockCode main;
	
	private bool dontreset;
	
	private GuyCode guy;
	
	public virtual void Awake()
	{
		this.line.transform.localPosition = this.transform.localPosition;
		this.line.SetActive(this.showline);
	}
	
	public virtual void Start()
	{
		this.main = (BlockCode)this.transform.parent.parent.GetComponent(typeof(BlockCode));
		this.guy = (GuyCode)UnityEngine.GameObject.Find("Guy").GetComponent(typeof(GuyCode));
	}
	
	public virtual void Update()
	{
		if (this.main.dragging)
		{
			this.startpos = this.transform.position;
			this.main.planted = false;
		}
		if (this.main.planted)
		{
			// Pause counter: reaching an end sets it to 2, it counts down to 0, the direction
			// flips on the next frame, and it goes back to -1, which means idle.
			if (this.changeforwards > 0)
			{
				this.changeforwards--;
			}
			else
			{
				if (this.changeforwards > -1)
				{
					this.forwards = !this.forwards;
					this.changeforwards = -1;
				}
			}
			if (!(this.transform.position.y >= 5.4f))
			{
				if (this.forwards)
				{
					// An end is reached once the position passes endpos on any axis the velocity
					// points along; with velocity (0.15, 0) and endpos.x 0.96, this happens once x
					// exceeds 0.96.
					bool atend = this.velocity.x > 0;
					if (atend)
					{
						atend = this.transform.localPosition.x > this.endpos.x;
					}
					if (!atend)
					{
						atend = this.velocity.y > 0;
						if (atend)
						{
							atend = this.transform.localPosition.y > this.endpos.y;
						}
					}
					if (!atend)
					{
						atend = this.velocity.x < 0;
						if (atend)
						{
							atend = this.transform.localPosition.x < this.endpos.x;
						}
					}
					if (!atend)
					{
						atend = this.velocity.y < 0;
						if (atend)
						{
							atend = this.transform.localPosition.y < this.endpos.y;
						}
					}
					if (atend)
					{
						// Snapping to endpos removes overshoot, and it arms the pause only if no
						// countdown is already running.
						this.transform.localPosition = this.endpos;
						if (this.changeforwards < 0)
						{
							this.changeforwards = 2;
						}
					}
					else
					{
						// At 60 fps and speed 0.15, the step is 0.15 × 1/60 × 50 ≈ 0.125 units per
						// frame.
						this.transform.localPosition = this.transform.localPosition + (UnityEngine.Vector3)(this.velocity * UnityEngine.Time.deltaTime * 50);
					}
				}
				else
				{
					// The return leg tests for passing zero against the velocity's direction,
					// mirroring the forward checks.
					bool atstart = this.velocity.x < 0;
					if (atstart)
					{
						atstart = this.transform.localPosition.x > 0;
					}
					if (!atstart)
					{
						atstart = this.velocity.y < 0;
						if (atstart)
						{
							atstart = this.transform.localPosition.y > 0;
						}
					}
					if (!atstart)
					{
						atstart = this.velocity.x > 0;
						if (atstart)
						{
							atstart = this.transform.localPosition.x < 0;
						}
					}
					if (!atstart)
					{
						atstart = this.velocity.y > 0;
						if (atstart)
						{
							atstart = this.transform.localPosition.y < 0;
						}
					}
					if (atstart)
					{
						this.transform.localPosition = UnityEngine.Vector2.zero;
						if (this.changeforwards < 0)
						{
							this.changeforwards = 2;
						}
					}
					else
					{
						this.transform.localPosition = this.transform.localPosition - (UnityEngine.Vector3)(this.velocity * UnityEngine.Time.deltaTime * 50);
					}
				}
			}
		}
		this.line.transform.localPosition = this.transform.localPosition;
		this.line.SetActive(this.showline);
		// While neither planted nor selected, the path follows the mouse: the target snaps to the
		// 0.32 grid and endpos is stored relative to the block's current world position.
		if (!this.main.planted && !this.main.selected)
		{
			this.showline = true;
			UnityEngine.Vector2 mouse;
			mouse = new UnityEngine.Vector2(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);
			mouse = mouse + this.main.offset;
			this.DrawLineTo(new UnityEngine.Vector2(UnityEngine.Mathf.Round(mouse.x / 0.32f) * 0.32f, UnityEngine.Mathf.Round(mouse.y / 0.32f) * 0.32f));
			// For a mouse 0.7 to the right and level with the block, 0.7/0.32 rounds to 2, so
			// endpos is (0.64, 0), the angle is 0 and velocity is (0.15, 0).
			this.endpos = new UnityEngine.Vector2(UnityEngine.Mathf.Round((mouse.x - this.transform.position.x) / 0.32f) * 0.32f, UnityEngine.Mathf.Round((mouse.y - this.transform.position.y) / 0.32f) * 0.32f);
			float angle = UnityEngine.Mathf.Atan2(this.endpos.y, this.endpos.x);
			this.velocity.x = this.speed * UnityEngine.Mathf.Cos(angle);
			this.velocity.y = this.speed * UnityEngine.Mathf.Sin(angle);
			// Clears float residue from cos and sin, so a purely vertical path does not count as
			// moving in x in the end checks.
			if (!(System.Math.Abs(this.velocity.x) >= 0.0001f))
			{
				this.velocity.x = 0;
			}
			if (!(System.Math.Abs(this.velocity.y) >= 0.0001f))
			{
				this.velocity.y = 0;
			}
			this.startpos = this.transform.position;
		}
		else
		{
			this.line.transform.position = this.startpos;
		}
		if (!(this.transform.position.y <= 5.4f) && Globals.saveblocks)
		{
			this.dontreset = true;
		}
		// A reset is not blocked when Guy stands at his room entrance or when neither testing nor
		// playing; otherwise a block saved above 5.4 keeps its place.
		bool cancelreset = UnityEngine.Vector2.Distance(this.guy.transform.position, this.guy.roomentrance) < 0.1f;
		bool cancelreset2 = !Globals.testing && !Globals.playing;
		if (Globals.reset)
		{
			if (cancelreset || cancelreset2)
			{
				this.dontreset = false;
			}
		}
		if (Globals.reset && !this.dontreset)
		{
			this.transform.localPosition = UnityEngine.Vector2.zero;
		}
	}
	
	public virtual void DrawLineTo(UnityEngine.Vector2 pos)
	{
		float distance = UnityEngine.Vector2.Distance(this.line.transform.position, pos);
		UnityEngine.Vector3 scale = this.line.transform.localScale;
		scale.x = distance;
		this.line.transform.localScale = scale;
		// This is the direction from the block to pos in degrees plus 180, so a target straight to
		// the right gives 180.
		float angle = -UnityEngine.Mathf.Atan2(-pos.y + this.transform.position.y, pos.x - this.transform.position.x) / UnityEngine.Mathf.PI * 180 + 180;
		UnityEngine.Vector3 localangle = this.line.transform.eulerAngles;
		localangle.z = angle;
		this.line.transform.eulerAngles = localangle;
	}
	
	public virtual void Main()
	{
	}
	
	public MovingBlockCode()
	{
	}
}
