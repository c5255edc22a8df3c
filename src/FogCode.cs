/*
 * Removes the fog object at start when high graphics are off.
 */
using UnityEngine;

[System.Serializable]
public class FogCode : MonoBehaviour
{
	public virtual void Start ()
	{
        if(!Globals.highgraphics) {
		Destroy(gameObject);
		Destroy(gameObject);
        }
	}
}
