using UnityEngine;

/// <summary>
/// Holds one audio source per game event so other scripts can play it.
/// </summary>
public class SFX : MonoBehaviour {
	
	public AudioSource fallingblock;
	public AudioSource spring;
	public AudioSource enemy1;
	public AudioSource enemy2;
	public AudioSource arrowup;
	public AudioSource arrowdown;
	public AudioSource checkpoint;
	public AudioSource signpostup;
	public AudioSource signpostdown;
	public AudioSource portal;
	public AudioSource balloon;
	public AudioSource bomb;
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}
}
