/// <summary>
/// On screens whose width/height ratio is below 1.34, moves the object at start to position, in
/// world space if global is set and otherwise relative to its parent.
/// </summary>
public class MoveIf43 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 position;
	
	public bool global;
	
	public virtual void Start()
	{
		if (!((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height >= 1.34f))
		{
			if (this.global)
			{
				this.transform.position = this.position;
			}
			else
			{
				this.transform.localPosition = this.position;
			}
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
