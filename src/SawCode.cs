using UnityEngine;

public class SawCode : MonoBehaviour
{
    
    private int turnback;

    public bool spin;
    
    public SawCode()
    {
        spin = true;
    }
    
    // Update is called once per frame
    public void Update ()
    {
        // Reset stays raised for a full frame after a hit, then this saw clears it.
        if (turnback == 2 && Globals.reset)
        {
            Globals.reset = false;
            turnback = 0;
        }
        // This must follow the check above; otherwise reset would be cleared the same frame.
        if (turnback == 1)
            turnback = 2;
        //make the saw spin
        if (spin)
        {
            Vector3 angles = transform.localEulerAngles;
            // A fixed 10 degrees per frame, so spin speed follows the frame rate.
            angles.z += 10;
            transform.localEulerAngles = angles;
        }
    }
    
    //determines when the object collides with the player on one side
    public void OnCollisionEnter2D (Collision2D collision)
    {
        Col(collision);
    }
    
    //determines when the object collides with the player on one side
    public void OnCollisionStay2D (Collision2D collision)
    {
        Col(collision);
    }
    
    /// <summary>
    /// Shared by enter and stay, so holding contact keeps re-raising reset.
    /// </summary>
    public void Col (Collision2D collision)
    {
        //if the object that has been hit is the player then reset the game
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("guy"))
        {
            Globals.reset = true;
            // Starts the two-frame countdown in Update that later lowers Globals.reset.
            turnback = 1;
        }
        if (collision.gameObject.tag == "bomb")
            collision.gameObject.GetComponent<BombCode>().Explode();
        if (collision.gameObject.tag == "balloon")
            collision.gameObject.GetComponent<BalloonCode>().Reset();
    }
    
    //determines when the object collides with the player on one side
    public void OnTriggerEnter2D (Collider2D collision)
    {
        if(collision.gameObject.tag == "enemy")
            collision.gameObject.GetComponent<EnemyCode>().Kill();
        //if the object that has been hit is the player then reset the game
        if (collision.gameObject.layer == LayerMask.NameToLayer("guy"))
        {
            Globals.reset = true;
            turnback = 1;
        }
        if (collision.gameObject.tag == "bomb")
            collision.gameObject.GetComponent<BombCode>().Explode();
        if (collision.gameObject.tag == "balloon")
            collision.gameObject.GetComponent<BalloonCode>().Reset();  
    }
}
