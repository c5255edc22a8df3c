using UnityEngine;
[System.Serializable]
public class Spin : MonoBehaviour
{
	public float speed;
	public bool halfrate;
	private bool switc;

	// Use this for initialization
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (halfrate) {
			switc = !switc;
			if (switc) {
				return;
			}
		}
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + speed);
	}
}
