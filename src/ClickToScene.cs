/*
 * Loads the scene named in scene as soon as the object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class ClickToScene : MonoBehaviour
{
	public string scene;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnMouseDown (){
		Application.LoadLevel(scene);
	}
	
	
	public virtual void  Main (){
	}
}
