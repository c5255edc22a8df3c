using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PlayerLevelDragCode : MonoBehaviour
{
    private Vector2 addition;
    private bool dragging;

    public virtual void Start()
    {}

    public virtual void Update()
    {
        Vector2 mousepos;
        float newpos;
        Vector3 dragPosition;
        float newpos2;
        Vector3 scrollPosition;
        float newpos3;
        Vector3 maxPosition;
        int newpos4;
        Vector3 minPosition;
        float newmax;

        mousepos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        if (Input.GetMouseButton(0))
        {
            if (!dragging)
            {
                addition = (Vector2)(transform.position - (Vector3)mousepos);
            }
            dragging = true;
        }
        else
        {
            dragging = false;
        }
        if (dragging == true)
        {
            newpos = mousepos.y + addition.y;
            dragPosition = transform.position;
            dragPosition.y = newpos;
            transform.position = dragPosition;
        }
        newpos2 = transform.position.y - Input.GetAxis("Mouse ScrollWheel");
        scrollPosition = transform.position;
        scrollPosition.y = newpos2;
        transform.position = scrollPosition;
        newmax = transform.childCount <= 10 ? 0 : -0.63f;
        if (transform.position.y > transform.childCount * 1.96f - 10.8f + 1.2f + 1.96f + newmax)
        {
            newpos3 = transform.childCount * 1.96f - 10.8f + 1.2f + 1.96f + newmax;
            maxPosition = transform.position;
            maxPosition.y = newpos3;
            transform.position = maxPosition;
        }
        if (transform.position.y < 0)
        {
            newpos4 = 0;
            minPosition = transform.position;
            minPosition.y = newpos4;
            transform.position = minPosition;
        }
    }

    public virtual void Main()
    {}
}
