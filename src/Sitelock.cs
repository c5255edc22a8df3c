/*
 * On start, moves the main camera to x = 19.2, keeping y and z, when the configured URL does not
 * occur in the page address the build runs from.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[System.Serializable]
public class Sitelock : MonoBehaviour
{
	public string URL;
	public virtual void Start()
	{
		print(Application.absoluteURL);
		if (Application.absoluteURL.IndexOf(URL) == -1) {
			Camera.main.gameObject.transform.position = new Vector3 (19.2f, Camera.main.gameObject.transform.position.y, Camera.main.gameObject.transform.position.z);
		}
	}
	public virtual void Update()
	{
	}
}
