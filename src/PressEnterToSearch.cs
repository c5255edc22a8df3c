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
        string usname;

        print("searching");
        list.sorttype = "search";
        usname = ((DynamicText)GetComponent(typeof(DynamicText))).GetText();
        list.extras = usname;
        list.offset = 0;
        StartCoroutine(list.RequestList());
        ((TextMeshPro)((PlayerLevelsTitle)FindObjectOfType(typeof(PlayerLevelsTitle))).GetComponent(typeof(TextMeshPro))).text = "Searching for \"" + usname + "\"";
    }

    public virtual void Main()
    {}
}
