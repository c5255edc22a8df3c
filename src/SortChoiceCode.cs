/*
 * Acts as a dropdown that closes as soon as the mouse button is not held. It restores the original
 * button and hides itself, then picks the option nearest the pointer. It copies that option's text
 * onto the original button and hands the choice to the level list, which RL reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
[System.Serializable]
public class SortChoiceCode : MonoBehaviour
{
	public GameObject originalbutton;
	public DynamicText originalbuttontext;
	public GameObject[] options;
	public TextMeshPro title;
	public bool sortby;
	public PopulateListCode list;

	// Update is called once per frame
	public virtual void Update()
	{
		// Hiding the object here stops later Updates, but the rest of this one still runs, so each
		// opening applies one pick.
		if (!(Input.GetMouseButton(0))) {

			originalbutton.SetActive (true);
			gameObject.SetActive (false);
			GameObject closest = null;
			float closestdis = 10000;

			Vector2 pos = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
			foreach (GameObject g in options) {
				if (Vector2.Distance (pos, g.transform.position) < closestdis) {
					closestdis = Vector2.Distance (pos, g.transform.position);
					closest = g;
				}
			}

			string ctext = ((DynamicText)closest.GetComponent(typeof(DynamicText))).GetText();

			originalbuttontext.SetText(ctext);
			if (sortby) {
				// Any label other than the first two maps to "rating".
				list.sorttype = (ctext == "most recent") ? "recent" : (ctext == "most played") ? "plays" : "rating";
			} else {
				// For example, "easy" gives 2 and any unlisted label gives 6.
				list.difficulty = (ctext == "basic") ? 1 : (ctext == "easy") ? 2 : (ctext == "medium") ? 3 : (ctext == "hard") ? 4 : (ctext == "expert") ? 5 : 6;
			}
			list.RL();

			title.text = "Player made levels";
		}
	}
}
