/*
 * Keeps one of two objects, selection or noselection, shown and mirrors whether selection is
 * active in on.
 */
using UnityEngine;

public class RightSideSwitcher : MonoBehaviour
{

    public GameObject selection;
    public GameObject noselection;
    public bool on;

    public void SelectionOn()
    {
        selection.SetActive(true);
        noselection.SetActive(false);
        on = true;
    }

    public void SelectionOff()
    {
        selection.SetActive(false);
        noselection.SetActive(true);
        on = false;
    }

    public void SelectionSwitch()
    {
        // Each object is flipped from its own current state, and on is read back from selection
        // afterwards.
        selection.SetActive(!selection.activeSelf);
        noselection.SetActive(!noselection.activeSelf);
        on = selection.activeSelf;
    }
}
