public partial class MiniMapCode : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 location;
	
	public bool centre;
	
	public string x;
	
	public virtual void Start()
	{
		// Builds the map once, when the component starts.
		this.UpdateMap();
	}
	
	public virtual void Main()
	{
	}
	
	public MiniMapCode()
	{
	}
}
