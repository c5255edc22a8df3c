/*
 * Removes the selected user level from Globals.userlevels, saves the shortened list and reloads
 * the editor menu scene.
 */
using UnityEngine;

[System.Serializable]
public class ClickToDeleteLevel : MonoBehaviour
{
	public ClickToDeleteLevel()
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
		int index = Globals.currentuserlevel;
		string[] newuserlevels;
		// Copies the entries before and after the index into an array one shorter, so deleting
		// index 1 of [a,b,c] leaves [a,c].
		newuserlevels = new string[Globals.userlevels.Length - 1];
		for (int i = 0; i < index; i++) newuserlevels[i] = Globals.userlevels[i];
		for (int i = index + 1; i < Globals.userlevels.Length; i++) newuserlevels[i - 1] = Globals.userlevels[i];
		Globals.userlevels = newuserlevels;
		Globals.SaveUserLevels();
		Application.LoadLevel("LevelEditorMenu");
		print("done");
	}

	public virtual void Main()
	{
	}
}
