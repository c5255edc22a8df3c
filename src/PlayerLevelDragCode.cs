/*
 * Scrolls an object vertically by mouse drag and scroll wheel. Each frame it clamps the object's
 * height between zero and a limit that grows with its child count.
 */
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
        Vector3 dragPosition;
        Vector3 scrollPosition;
        Vector3 maxPosition;
        Vector3 minPosition;
        float newmax;

        mousepos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        if (Input.GetMouseButton(0))
        {
            if (!dragging)
            {
                // Captured only on the frame the button goes down, so the object keeps its offset
                // from the cursor instead of jumping onto it.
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
            dragPosition = transform.position;
            dragPosition.y = mousepos.y + addition.y;
            transform.position = dragPosition;
        }
        scrollPosition = transform.position;
        scrollPosition.y = transform.position.y - Input.GetAxis("Mouse ScrollWheel");
        transform.position = scrollPosition;
        // Limit example: 12 children give 23.52 - 10.8 + 1.2 + 1.96 - 0.63 = 15.25; with 10 or
        // fewer the -0.63 term is dropped.
        newmax = transform.childCount <= 10 ? 0 : -0.63f;
        if (transform.position.y > transform.childCount * 1.96f - 10.8f + 1.2f + 1.96f + newmax)
        {
            maxPosition = transform.position;
            maxPosition.y = transform.childCount * 1.96f - 10.8f + 1.2f + 1.96f + newmax;
            transform.position = maxPosition;
        }
        // The lower bound is applied last. With 3 children the limit is -1.76, so y is first set
        // to -1.76 and then raised to 0.
        if (transform.position.y < 0)
        {
            minPosition = transform.position;
            minPosition.y = 0;
            transform.position = minPosition;
        }
    }

    public virtual void Main()
    {}
}
