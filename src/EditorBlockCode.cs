/*
 * Drives one slot in the editor's block picker. When the block set's featured block changes, the
 * slot refreshes which of its child options is visible: slot 0 shows the featured option, and
 * other slots show the remaining options in order, skipping the featured one. A short click near
 * the slot makes its option featured and selects its type, or clears the selection. The slot's
 * parent background is highlighted while its type is selected, and the types 41 to 44 need the XL
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class EditorBlockCode : MonoBehaviour
{
    public BlockSetCode blockset;
    public int blockid;
    int blockoption;
    int type;
    GameObject[] options;
    GameObject activeoption;
    /// <summary>
    /// Starting at -1 forces the option refresh on the first Update, whatever the featured block
    /// is.
    /// </summary>
    int oldfeaturedblock = -1;
    SpriteRenderer bgsr;
    public GameObject xlmessage;
    public bool xlonly = false;
    
    public virtual void Start (){
        bgsr = (SpriteRenderer)transform.parent.GetComponent(typeof(SpriteRenderer));
        options = new GameObject[transform.childCount];
        for(int i = 0; i < transform.childCount; i++){
            options[i] = transform.GetChild(i).gameObject;        
        }
    }

    public virtual void Update (){
        // Types 41 to 44 are the XL-only ones, and `type` comes from the option chosen in the
        // refresh below.
        xlonly = type == 41 || type == 42 || type == 43 || type == 44;
        int x = blockid;
        Vector2 abspos = new Vector2 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        if(oldfeaturedblock != blockset.featuredblock){
            oldfeaturedblock = blockset.featuredblock;
            if(blockid == 0){
                foreach(GameObject g in options){
                    g.SetActive(false);                
                }
                // The featured index must be a valid child index here, or this lookup throws.
                options[blockset.featuredblock].SetActive(true);
                activeoption = options[blockset.featuredblock];
                type = ((VarHolder)options[blockset.featuredblock].GetComponent(typeof(VarHolder))).type;
                blockoption = blockset.featuredblock;
            }else{
                foreach(GameObject g in options){
                    g.SetActive(false);                
                }
                // Counting down from `blockid` while skipping the featured index gives the slot's
                // option: with featured 2 and blockid 3, indices 0, 1 and 3 count down, so option
                // 3 is shown. With blockid 2, option 1 is shown.
                for(int i = 0; i < options.Length; i++){
                    if(i != blockset.featuredblock){
                        x--;
                        if(x == 0){
                            options[i].SetActive(true);                            
                            activeoption = options[i];
                            type = ((VarHolder)options[i].GetComponent(typeof(VarHolder))).type;
                            blockoption = i;
                            break;
                        }
                    }
                }                
            }
        }
        if(Input.GetMouseButtonUp(0)) {
            // Only a release within 0.5 world units of the slot counts as a click on it.
            if(!(Vector2.Distance(abspos, transform.position) >= 0.5f)) {
                if(!xlonly || (xlonly && Globals.xl)){
                    print(type);
                    blockset.featuredblock = blockoption;        
                    // Picking the type the block set already had clears the selection to -1; any
                    // other type becomes the selected type.
                    if(type == blockset.oldtype){
                        Globals.typeselected = -1;
                    }else{
                        Globals.typeselected = type;                
                    }
                }else{
                    xlmessage.SetActive(true);
                }
            }
        }
        // Every slot compares itself to the shared selected type each frame, so only slots with
        // that type are tinted yellow.
        if(type == Globals.typeselected){
            bgsr.color = new Color32(255, 255, 138, 255);            
        }else{
            bgsr.color = Color.white;
        }
    }

    public virtual void OnMouseDown (){
        // Only the featured slot opens the block set when pressed, and an XL-only type shows the
        // XL message instead.
        if(blockid == 0){
            if(!xlonly || (xlonly && Globals.xl)){
                blockset.Open();
            }else{
                xlmessage.SetActive(true);
            }
        }
        
    }
    public virtual void Main (){
    }
}
