/*
 * Turns a platform into a one-way surface for the object named Guy by switching its collider every
 * frame. Start caches Guy and the collider that Update toggles.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlatformCode : MonoBehaviour
{
    private GameObject guy;
    private Collider2D col;

    public virtual void Start()
    {
        guy = GameObject.Find("Guy");
        col = (Collider2D) GetComponent(typeof(Collider2D));
    }

    public virtual void Update()
    {
        // Goes on only in the three level-select scenes or when the grandparent's BlockCode is not
        // original; otherwise the collider keeps its last state.
        if (!(Application.loadedLevelName == "LevelSelect" || (Application.loadedLevelName == "PlayerPackLevelSelect" || (Application.loadedLevelName == "XLLevelSelect" || !((BlockCode)(transform.parent.parent.GetComponent(typeof(BlockCode)))).original))))
        {
            return;
        }

        // Beyond 0.64 units the platform is never solid.
        if (Vector2.Distance(guy.transform.position, transform.position) >= 0.64f)
        {
            col.enabled = false;
            return;
        }

        if (Globals.gravity > 0)
        {
            // Solid only if Guy is more than 0.1 above and rising slower than 0.1; for example,
            // Guy falling at y 1.5 over a platform at 1.3 makes it solid.
            if (!(((Rigidbody2D)guy.GetComponent(typeof(Rigidbody2D))).velocity.y >= 0.1f || guy.transform.position.y <= transform.position.y + 0.1f))
            {
                col.enabled = true;
            }
            else
            {
                col.enabled = false;
            }
        }
        else
        {
            // Mirrored for gravity of zero or less: solid only when Guy is more than 0.1 below and
            // not falling at 0.1 or faster.
            if (!(((Rigidbody2D)guy.GetComponent(typeof(Rigidbody2D))).velocity.y <= -0.1f || guy.transform.position.y >= transform.position.y - 0.1f))
            {
                col.enabled = true;
            }
            else
            {
                col.enabled = false;
            }
        }
    }

    public virtual void Main()
    {}
}
