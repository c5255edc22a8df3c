/*
 * Runs a timed bomb: it counts down, shows the remaining time rounded up, explodes by moving an
 * explosion object to its own spot, and then resets to its place under the dispenser. The
 * explosion object is parked at (-100,0) shortly after each reset. Level changes and global resets
 * during play also reset it, and it is carried along by a moving block under it, with "under"
 * following the direction of gravity.
 */
using UnityEngine;
using System;

[Serializable]
public class BombCode : MonoBehaviour
{
	public Rigidbody2D rb;
	public float r = 200;
	public float time = 3;
	public int bomblength = 3;
	Vector2 explosionpos;
	public Collider2D c;
	Vector2 currentlevel = new Vector2(100,100);
	public DynamicText dt;
	public GameObject explosion;
	
	public virtual void Start(){
		rb = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		c = (Collider2D)GetComponent(typeof(Collider2D));
	}
	
	public virtual void OnEnable(){
		time = bomblength;
	}
	
	public virtual void Update(){
		if(currentlevel != Globals.currentlevel){
			Reset();
			explosionpos = new Vector2(-100,0);
			currentlevel = Globals.currentlevel;
		}
		
		if(Globals.reset){
			if(Globals.playing || Globals.testing){
				Reset();
				explosionpos = new Vector2(-100,0);
			}
		}
		
		// The fuse falls by 50/60 per second, so with bomblength 3 it lasts 3 / (5/6) = 3.6
		// seconds.
		time -= 50f / 60 * Time.deltaTime;
		// Once the fuse has run 0.3 units past a restart, about 0.36 seconds, the explosion object
		// is moved away again.
		if(time < bomblength - 0.3f){
			explosionpos = new Vector2(-100,0);
		}
		if(time < 0){
			Explode();
		}
		dt.SetText(string.Empty + Mathf.Ceil(time));
		if(!c.enabled){
			c.enabled = true;
		}

		// Spin follows horizontal speed with the opposite sign, so the bomb turns as it rolls.
		rb.angularVelocity = -rb.velocity.x * r;
		rb.gravityScale = (float)(Globals.gravity / 3);
		
		explosion.transform.position = explosionpos;
		
		// up flips the probe so it checks below the bomb relative to gravity; gravity of zero
		// counts as inverted and probes above.
		int up = Globals.gravity <= 0 ? -1 : 1;
		
		MovingBlockCode m;
		if(TouchingLayerAtPoint(0,-0.5f * up,"movingblock")){
			// The moving block's script is on the parent of the collider that was hit; its
			// velocity is applied in one direction or the other depending on forwards.
			m = (MovingBlockCode)TouchingLayerAtPoint(0,-0.5f * up,"movingblock").transform.parent.gameObject.GetComponent(typeof(MovingBlockCode));
			if(m.forwards){
				rb.position += m.velocity * Time.deltaTime * 50 / 2;
				rb.angularVelocity += (m.velocity * Time.deltaTime * 50).x * 2000;
			}else{
				rb.position -= m.velocity * Time.deltaTime * 50 / 2;
				rb.angularVelocity -= (m.velocity * Time.deltaTime * 50).x * 2000;
			}
		}
	}
	
	public virtual RaycastHit2D TouchingLayerAtPoint(double inputx, double inputy, string inputlayer){
		// Casts a line from the bomb's centre to the offset point, hitting only colliders on the
		// named layer.
		return Physics2D.Linecast(transform.position, new Vector2((float)(transform.position.x + inputx), (float)(transform.position.y + inputy)), 1 << LayerMask.NameToLayer(inputlayer));
	}
	
	public virtual void Explode(){
        explosionpos = transform.position;

		float t = UnityEngine.Random.value * 360;
		explosion.transform.eulerAngles = new Vector3(explosion.transform.eulerAngles.x, explosion.transform.eulerAngles.y, t);
		((Animator)explosion.GetComponent(typeof(Animator))).SetTrigger("explode");
		if(Globals.testing || Globals.playing){
			((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).bomb.pitch = UnityEngine.Random.Range(0.95f,1.05f);
			((SFX)GameObject.Find("GameSFX").GetComponent(typeof(SFX))).bomb.Play();
		}
		Reset();
	}
	
	public virtual void Reset(){
		// The position is local, so the bomb returns to a fixed spot just below its parent
		// dispenser.
		transform.localPosition = new Vector2(0,-0.07f);
		time = bomblength;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
		rb.velocity = Vector2.zero;
	}
	
	public virtual void Main(){
	}
}
