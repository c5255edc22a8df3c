/*
 * Leaves the search results. It reloads the previous search into the first PopulateListCode found,
 * refreshes the list with RL, shows the sorters again, hides this button and resets the title.
 */
using UnityEngine;

[System.Serializable]
public class ClickToGoBack : MonoBehaviour
{
	public GameObject sorters;

	public TMPro.TextMeshPro title;

	public ClickToGoBack()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		((PopulateListCode)Object.FindObjectOfType(typeof(PopulateListCode))).LoadOldPreviousSearch();
		((PopulateListCode)Object.FindObjectOfType(typeof(PopulateListCode))).RL();
		sorters.SetActive(true);
		gameObject.SetActive(false);
		title.text = "Player made levels";
	}

	public virtual void Main()
	{
	}
}
