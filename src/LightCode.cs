/*
 * Declares a component with no members; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LightCode : MonoBehaviour {
}
