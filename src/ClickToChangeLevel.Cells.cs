using UnityEngine;

public partial class ClickToChangeLevel : MonoBehaviour
{
    // a cell holds (char)('A' + type); 'A' is the wall block the walls are built from
    public bool Solid(char cell) => cell == 'A';

    /// <summary>
    /// Same test as Solid. The neighbour checks use it to decide which walls become spacers.
    /// </summary>
    public bool FullBlock(char cell) => cell == 'A';
}
