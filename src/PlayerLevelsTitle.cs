/*
 * Behaviour whose Start, Update and Main methods are all empty.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlayerLevelsTitle : MonoBehaviour
{

    public virtual void Start()
    {}

    public virtual void Update()
    {}

    public virtual void Main()
    {}
}
