/*
 * On start, immediately loads the scene named Splash; nothing else runs.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PreSplashCode : MonoBehaviour
{

    public virtual void Start()
    {
        Application.LoadLevel("Splash");
    }

    public virtual void Update()
    {}

    public virtual void Main()
    {}
}
