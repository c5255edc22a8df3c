/*
 * ShowBackButton swaps the sort controls for the back button; nothing happens per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[System.Serializable]
public class SortBar : MonoBehaviour
{
	public GameObject sorters;
	public GameObject backbtn;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void ShowBackButton()
	{
		sorters.SetActive (false);
		backbtn.SetActive (true);
	}
}
