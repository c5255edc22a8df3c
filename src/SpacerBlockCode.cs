using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class SpacerBlockCode : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (Globals.delete) {
			if (Globals.build) {
				float x = (transform.position.x + 9.28f) / 0.32f;
				float y = (transform.position.y + 4.48f) / 0.32f;
				float buildid = Mathf.Round(x + (y * 59));
				Globals.buildcode[(int)buildid] = "A";
			}
			Destroy (gameObject);
		}
	}
}
