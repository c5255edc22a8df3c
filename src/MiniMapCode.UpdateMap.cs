public partial class MiniMapCode : UnityEngine.MonoBehaviour
{
	public virtual void UpdateMap()
	{
		// Takes worldcode entry x + 10·y (location (3,2) gives 23); the sprite shows only when
		// that text is longer than one character.
		this.x = string.Empty + Globals.worldcode[(int)(this.location.x + this.location.y * 10)];
		((UnityEngine.SpriteRenderer)this.GetComponent(typeof(UnityEngine.SpriteRenderer))).enabled = this.x.Length > 1;
	}
}
