/*
 * Shows the level name and author, then fades both out using a counter that drops by one per frame
 * from 200 to 0. The background fades as i goes from 150 to 100, and the text as i goes from 50 to
 * 0.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlayerLevelNameIntro : MonoBehaviour
{
    public float i;
    public DynamicText dt;
    public SpriteRenderer bg;

    public PlayerLevelNameIntro()
    {
        i = 200;
    }

    public virtual void Start()
    {
        dt = (DynamicText)GetComponent(typeof(DynamicText));
    }

    public virtual void Update()
    {
        Color textColor;
        float textAlpha;
        Color bgColor;
        float bgAlpha;

        if (!(i <= 0))
        {
            i -= 1;
        }
        dt.SetText(Globals.worldcode[0] + " by " + Globals.plusername);
        textColor = dt.color;
        // At i 25 the text alpha is 0.5; it stays 1 while i is 50 or more.
        textAlpha = Mathf.Min(i / 50, 1);
        textColor.a = textAlpha;
        dt.color = textColor;
        bgAlpha = Mathf.Max(Mathf.Min((i - 100) / 50, 1), 0);
        bgColor = bg.color;
        bgColor.a = bgAlpha;
        bg.color = bgColor;
    }

    public virtual void Main()
    {}
}
