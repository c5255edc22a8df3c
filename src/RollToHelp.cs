using UnityEngine;

public class RollToHelp : MonoBehaviour
{
    public HelpBlockCode helpblock;
    [TextArea(3, 10)]
    public string message;
    public int lines;

    // Use this for initialization
    public void Start ()
    {
    }
    
    // Update is called once per frame
    public void Update ()
    {
    }

    // If the user has the mouse over the help block
    public void OnMouseOver ()
    {
        // Runs every frame while hovered, so the help block keeps receiving this text.
        helpblock.rolled = true;
        helpblock.rolltext = message;
        helpblock.rolltextlines = lines;
    }
}
