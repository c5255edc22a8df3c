/*
 * Behaviour with no logic of its own, only an empty Main.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlayerLevelButtonCode : MonoBehaviour
{

    public virtual void Main()
    {}
}
