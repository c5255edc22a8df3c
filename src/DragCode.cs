/*
 * Lets the player drag or scroll this object up and down to move through a vertical list, but only
 * while it sits right of the main camera. The grab offset is taken when the press starts, so the
 * list does not jump to the pointer. Each frame the result is clamped between 0 and a height that
 * grows with the child count.
 */
using UnityEngine;

[System.Serializable]
public class DragCode : MonoBehaviour
{
    Vector2 addition;
    bool dragging = false;

    public virtual void Start (){
    }

    public virtual void Update (){

        // The whole drag-and-scroll step is skipped while this object is at or left of the
        // camera's x position.
        if(transform.position.x > Camera.main.transform.position.x){
            Vector2 mousepos = new Vector2 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            if( Input.GetMouseButton(0) ){
                if(!dragging){
                    // The offset is captured only on the first frame of a press; later frames
                    // reuse it so the grab point stays under the pointer.
                    addition = transform.position - (Vector3)mousepos;                
                } 
                dragging = true;
            }else{
                dragging = false;
            }
            if(dragging){
                transform.position = new Vector3 (transform.position.x, mousepos.y + addition.y, transform.position.z);
            }
            // Scrolling the wheel forward lowers y, and this applies whether or not a drag is in
            // progress.
            transform.position = new Vector3 (transform.position.x, transform.position.y - Input.GetAxis("Mouse ScrollWheel"), transform.position.z);
            if(transform.position.y < 0){
                transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
            }
            // The upper clamp runs after the lower one, so it wins when few children exist: with
            // 10 children the cap is 13.2, but with 4 children it is -1.2 and y ends up below 0.
            if((transform.position.y) > (transform.childCount * 2.4f - 10.8f)){
                transform.position = new Vector3 (transform.position.x, transform.childCount * 2.4f - 10.8f, transform.position.z);
            }
        }
    }
    public virtual void Main (){
    }
}
