/*
 * Keeps this object across scene loads and flips full-screen mode each time the F key is pressed.
 */
using UnityEngine;

[System.Serializable]
public class FullScreenToggle : MonoBehaviour
{
	public virtual void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Update ()
	{
	    if(Input.GetKeyDown(KeyCode.F))
	    {
	        Screen.fullScreen =! Screen.fullScreen;
	    	
	    }
	}
}
