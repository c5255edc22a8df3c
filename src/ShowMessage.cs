using UnityEngine;

public class ShowMessage : MonoBehaviour {

	public GameObject message;

	
	// Use this for initialization
	public void Start () {
		// Half the time, swaps itself out for the message.
		if (Random.value < 0.5f) {
			message.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
