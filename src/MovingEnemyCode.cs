/// <summary>
/// Tilts the object by its local x each frame at -100 degrees per unit, so x 0.3 gives -30 degrees.
/// </summary>
public class MovingEnemyCode : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		float angle = -this.transform.localPosition.x * 100;
		UnityEngine.Vector3 localangle = this.transform.localEulerAngles;
		localangle.z = angle;
		this.transform.localEulerAngles = localangle;
	}
	
	public virtual void Main()
	{
	}
	
	public MovingEnemyCode()
	{
	}
}
