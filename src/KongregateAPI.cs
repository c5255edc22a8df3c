/*
 * Persists across scene loads and runs page script that, if kongregateUnitySupport is defined,
 * starts its API. The API calls OnKongregateAPILoaded on this object by name, which sets
 * Globals.kongregate and activates k.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KongregateAPI : MonoBehaviour {
	public GameObject k;
	
	public virtual void Start () {
		DontDestroyOnLoad(this.gameObject);
		Application.ExternalEval((("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('" + this.gameObject.name) + "', 'OnKongregateAPILoaded');" + "};"));
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnKongregateAPILoaded (string userInfoString) {
		Globals.kongregate = true;
		this.k.SetActive(true);
	}
}
