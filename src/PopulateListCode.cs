/*
 * Requests a page of player levels from a web service and fills a scroll menu with one row per
 * level, plus previous and next page buttons. Search settings sit in public fields. RequestList
 * posts them, saves them to a two-step history in Globals, and hands the response to PopulateList.
 * Start restores the last saved search before its first request. The response is split on '≥' into
 * levels and each level on '≤' into at least seven fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boo.Lang;

[System.Serializable]
public class PopulateListCode : MonoBehaviour
{
    public GameObject listentry;
    public GameObject scrollmenu;
    public GameObject nextbutton;
    public GameObject prevbutton;
    public string sorttype;
    public string extras;
    public int difficulty;
    public int offset;
    public bool mod;
    public int minrating;
    public GameObject loading;
    public GameObject xlonly;

    public PopulateListCode()
    {
        sorttype = "recent";
        difficulty = 6;
    }

    /// <summary>
    /// Fields are joined as sorttype|extras|difficulty|offset|minrating. The string saved before
    /// this one moves to oldPreviousSearchData.
    /// </summary>
    public virtual void SavePreviousSearch()
    {
        string newSearch;

        newSearch = sorttype + "|" + extras + "|" + difficulty + "|" + offset + "|" + minrating;
        Globals.oldPreviousSearchData = Globals.previousSearchData;
        Globals.previousSearchData = newSearch;
    }

    public virtual void LoadPreviousSearch()
    {
        string[] prevsearch;

        prevsearch = Globals.previousSearchData.Split(new char[]{'|'});
        sorttype = prevsearch[0];
        // Counting the fixed fields from the end rejoins extras: "search|a|b|6|0|0" has six parts,
        // so two parts from index 1 give "a|b".
        extras = string.Join("|", prevsearch, 1, prevsearch.Length - 4); // a search may hold '|' itself
        difficulty = int.Parse(prevsearch[prevsearch.Length - 3]);
        offset = int.Parse(prevsearch[prevsearch.Length - 2]);
        minrating = int.Parse(prevsearch[prevsearch.Length - 1]);
    }

    public virtual void LoadOldPreviousSearch()
    {
        string[] prevsearch;

        prevsearch = Globals.oldPreviousSearchData.Split(new char[]{'|'});
        sorttype = prevsearch[0];
        extras = string.Join("|", prevsearch, 1, prevsearch.Length - 4);
        difficulty = int.Parse(prevsearch[prevsearch.Length - 3]);
        offset = int.Parse(prevsearch[prevsearch.Length - 2]);
        minrating = int.Parse(prevsearch[prevsearch.Length - 1]);
    }

    public virtual void Start()
    {
        // previousSearchData must not be null here. An empty string skips restoring and keeps the
        // current field values.
        if (Globals.previousSearchData.Length > 0)
        {
            LoadPreviousSearch();
        }
        Globals.gravity = 3;
        StartCoroutine(RequestList());
        // This object's x is reset to 0 only when not arriving from the menu. The flag is cleared,
        // so it affects only this Start.
        if (Globals.frommenu)
        {
            Globals.frommenu = false;
        }
        else
        {
            Vector3 newPosition;
            newPosition = transform.position;
            newPosition.x = 0;
            transform.position = newPosition;
        }
    }

    public virtual void RL()
    {
        StartCoroutine(RequestList());
    }

    public virtual System.Collections.IEnumerator RequestList()
    {
        WWWForm form;
        string url;
        WWW www;

        print("REQUESTING");
        foreach (UnityEngine.Transform child in scrollmenu.transform)
        {
            Object.Destroy(child.gameObject);
        }
        loading.SetActive(true);
        Globals.plsort = sorttype;
        form = new WWWForm();
        form.AddField("order", sorttype);
        form.AddField("difficulty", difficulty);
        form.AddField("offset", offset);
        form.AddField("minrating", minrating);
        Globals.pldifficulty = string.Empty + difficulty;
        // Only the username and search sort types send extras, each under its own field name;
        // other sort types ignore it.
        if (sorttype == "username")
        {
            form.AddField("Username", extras);
            Globals.plusername = extras;
        }
        if (sorttype == "search")
        {
            form.AddField("q", extras);
            Globals.plsearch = extras;
        }
        url = "http://www.levels.example/jrlevellist.asp";
        www = new WWW(url, form);
        // Saved before waiting, so the search is recorded even if the response turns out empty.
        SavePreviousSearch();
        print(System.Text.Encoding.Default.GetString(form.data));
        yield return www;
        print(www.text);
        // An empty body only logs the error. PopulateList, which hides the loading indicator, is
        // not called.
        if (www.text.Length > 0)
        {
            PopulateList(www.text);
        }
        else
        {
            print(www.error);
        }
    }

    public virtual void PopulateList(string input)
    {
        float prevbuttonYPos;
        int offsetvalue;
        GameObject prevbuttoninstance;
        int numberofentries;
        string[] levels;
        string[] levelconts;
        GameObject levelinstance;
        GameObject nextbuttoninstance;

        loading.SetActive(false);
        print("trying to populate");
        Vector3 newPosition;

        newPosition = scrollmenu.transform.position;
        newPosition.y = 0;
        scrollmenu.transform.position = newPosition;
        foreach (Transform child in scrollmenu.transform)
        {
            Object.Destroy(child.gameObject);
        }
        // Object.Destroy takes effect at the end of the frame, so destroyed children still count
        // here. Starting from minus that count makes the first new child index 0.
        offsetvalue = -scrollmenu.transform.childCount;
        prevbuttonYPos = 0;
        if (offset > 0)
        {
            prevbuttonYPos = -0.63f;
            prevbuttoninstance = Object.Instantiate(prevbutton);
            prevbuttoninstance.transform.parent = scrollmenu.transform;
            prevbuttoninstance.transform.localPosition = new Vector2(0, 1.52f);
        }
        numberofentries = 0;
        levels = input.Split(new char[]{'≥'});
        foreach (string levelcont in levels)
        {
            if (levelcont.Length > 0)
            {
                numberofentries += 1;
                levelconts = levelcont.Split(new char[]{'≤'});
                levelinstance = Object.Instantiate(listentry);
                levelinstance.transform.parent = scrollmenu.transform;
                // Row y = index * -1.96 + 1.2 - prevbuttonYPos. Without a previous button the
                // first row sits at 1.2. With one, the button takes index 0, so the first row has
                // index 1 and sits at -1.96 + 1.2 + 0.63 = -0.13.
                levelinstance.transform.localPosition = new Vector2(0, (scrollmenu.transform.childCount + offsetvalue - 1) * -1.96f + 1.2f - prevbuttonYPos);
                // Field 1 is passed whole and also cut at its first '|'. Only the non-mod entry
                // also receives the XL flag.
                if (mod)
                {
                    ((ModListEntryCode)levelinstance.GetComponent(typeof(ModListEntryCode))).Init(levelconts[1].Split(new char[]{'|'})[0], levelconts[0], levelconts[2], levelconts[3], levelconts[4], levelconts[5], levelconts[1], levelconts[6]);
                }
                else
                {
                    ((ListEntryCode)levelinstance.GetComponent(typeof(ListEntryCode))).Init(levelconts[1].Split(new char[]{'|'})[0], levelconts[0], levelconts[2], levelconts[3], levelconts[4], levelconts[5], levelconts[1], levelconts[6], ContainsXLPieces(levelconts[1]));
                }
            }
        }
        // Ten or more rows add a next button in the row slot after the last entry, raised by
        // 0.315.
        if (numberofentries >= 10)
        {
            nextbuttoninstance = Object.Instantiate(nextbutton);
            nextbuttoninstance.transform.parent = scrollmenu.transform;
            nextbuttoninstance.transform.localPosition = new Vector2(0, (scrollmenu.transform.childCount + offsetvalue - 1) * -1.96f + 1.2f + 0.315f - prevbuttonYPos);
        }
    }

    public virtual bool ContainsXLPieces(string input)
    {
        string[] levels;
        int i;
        string[] mtags;

        // Field 1 is split on '|' and each piece on '~'. The method returns true as soon as any
        // piece's second part contains j, k, l or m: "x~ak" matches, while "x" and "x~ab" do not.
        levels = input.Split(new char[]{'|'});
        for (i = 0; i < levels.Length; i++)
        {
            mtags = levels[i].Split(new char[]{'~'});
            if (mtags.Length > 1)
            {
                if (mtags[1].IndexOf("j") > -1 || (mtags[1].IndexOf("k") > -1 || (mtags[1].IndexOf("l") > -1 || mtags[1].IndexOf("m") > -1)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void Update()
    {}

    public virtual void Main()
    {}
}
