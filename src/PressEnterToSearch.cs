/*
 * When Return is pressed, starts a text search in the linked list using this object's text. The
 * query is also shown in the title.
 */
using UnityEngine;
using Boo.Lang;
using TMPro;

[System.Serializable]
public class PressEnterToSearch : MonoBehaviour
{
    public PopulateListCode list;

    public virtual void Start()
    {}

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Search();
        }
    }

    public virtual void Search()
    {
        string searchtext;

        print("searching");
        list.sorttype = "search";
        searchtext = ((DynamicText)GetComponent(typeof(DynamicText))).GetText();
        list.extras = searchtext;
        // Offset 0 requests the first page, whatever page was shown before.
        list.offset = 0;
        StartCoroutine(list.RequestList());
        ((TextMeshPro)((PlayerLevelsTitle)FindObjectOfType(typeof(PlayerLevelsTitle))).GetComponent(typeof(TextMeshPro))).text = "Searching for \"" + searchtext + "\"";
    }

    public virtual void Main()
    {}
}
