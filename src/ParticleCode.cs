/*
 * Drifts a sprite around a 19.2 by 10.8 area centred on the origin, wrapping to the opposite edge
 * when it leaves. Each wrap re-rolls its speed, size and transparency. Start rolls these values
 * and places the sprite at a random point.
 */
using System;
public class ParticleCode : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector2 speed;
	
	private UnityEngine.SpriteRenderer sr;
	
	public float scalevar = 0.25f;
	
	public float speedvar = 0.01f;
	
	public virtual void Start()
	{
		this.sr = (UnityEngine.SpriteRenderer)this.GetComponent(typeof(UnityEngine.SpriteRenderer));
		this.Reset();
		this.transform.position = new UnityEngine.Vector2(UnityEngine.Random.Range(-9.6f, 9.6f), UnityEngine.Random.Range(-5.4f, 5.4f));
	}
	
	public virtual void Update()
	{
		// Speed is per frame, not scaled by time.
		this.transform.position = this.transform.position + (UnityEngine.Vector3)this.speed;
		if (!(this.transform.position.x >= -9.6f))
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.x = 9.6f;
			this.transform.position = pos;
			this.Reset();
		}
		if (!(this.transform.position.x <= 9.6f))
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.x = -9.6f;
			this.transform.position = pos;
			this.Reset();
		}
		if (!(this.transform.position.y >= -5.4f))
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.y = 5.4f;
			this.transform.position = pos;
			this.Reset();
		}
		if (!(this.transform.position.y <= 5.4f))
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.y = -5.4f;
			this.transform.position = pos;
			this.Reset();
		}
	}
	
	public virtual void Reset()
	{
		// Each axis is negative with probability 0.75, so most particles drift left and down, at
		// 0.005 to 0.005 + speedvar per frame.
		this.speed.x = (UnityEngine.Random.value <= 0.75 ? -1 : 1) * (0.005f + UnityEngine.Random.value * this.speedvar);
		this.speed.y = (UnityEngine.Random.value <= 0.75 ? -1 : 1) * (0.005f + UnityEngine.Random.value * this.speedvar);
		// Three in four particles are capped at a quarter of scalevar; sizes run from 0.01 up to
		// scalevar + 0.01.
		float size = (UnityEngine.Random.value <= 0.75 ? 0.25f : 1) * UnityEngine.Random.value * this.scalevar + 0.01f;
		UnityEngine.Vector3 scale = this.transform.localScale;
		scale.x = size;
		this.transform.localScale = scale;
		float width = this.transform.localScale.x;
		scale = this.transform.localScale;
		scale.y = width;
		this.transform.localScale = scale;
		// Smaller particles are more opaque: with scalevar 0.25, a size of 0.01 gives alpha 0.25
		// and the largest size, 0.26, gives 0.
		float alpha = this.scalevar + 0.01f - this.transform.localScale.x;
		UnityEngine.Color colour = this.sr.color;
		colour.a = alpha;
		this.sr.color = colour;
	}
	
	public virtual void Main()
	{
	}
}
