/*
 * Makes a physics object follow the mouse while it is dragged, and judges it when it enters a
 * trigger that carries a DropObject. Dragging pulls the Rigidbody2D toward the cursor with a
 * spring-like force and temporary drag values, which mouse release restores. On a trigger hit, the
 * object's children are matched by name against the drop target's children. A full match or a
 * mismatch each update the owning PersonLogic and the GameManager score, then destroy both
 * objects. The first hit on a belt plays one random bump sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragObject : MonoBehaviour
{
    public List<GameObject> dropGameObjects = new List<GameObject>();
    private List<GameObject> thisObjChildren = new List<GameObject>();
    Rigidbody2D rb;
    /// <summary>
    /// Spring strength. The applied force equals the cursor offset times this value, so a cursor 2
    /// units away pushes with a force of 100.
    /// </summary>
    float Force = 50;
    /// <summary>
    /// Radius around the cursor inside which the heavy DragInCircle drag applies, so the object is
    /// slowed hard once it is close.
    /// </summary>
    float DragCircle = 0.5f;
    float DragOutCircle = 10f;
    float DragInCircle = 50f;
    float MaxVelocity = 10f;
    /// <summary>
    /// Drag value from before the grab, restored on mouse release.
    /// </summary>
    float dragOld;

    GameManager TheGameManager;
    SfxManager TheSfxManager;

    /// <summary>
    /// Set after the first belt contact so the bump sound plays only once per object.
    /// </summary>
    bool sfxHitOnce = false;

    // Start is called before the first frame update
    void Start()
    {        
        // Both managers are looked up by tag, so each tagged object must exist in the scene when
        // this runs.
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
        TheGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        rb = GetComponent<Rigidbody2D>();

        foreach (Transform child in gameObject.transform)
        {
            thisObjChildren.Add(child.gameObject);
        }   
    }
    private Vector3 GetMouseWorldPos()
    {
        Vector3 mousePos = Input.mousePosition;
        return Camera.main.ScreenToWorldPoint(mousePos);
    }

    void OnMouseDown()
    {
        dragOld = rb.drag;
        // Drag is raised for the whole grab, and OnMouseDrag switches it between the outer and
        // inner values every frame.
        rb.drag = DragOutCircle;
        rb.angularDrag = 1f;
    }
    void OnMouseDrag()
    {
        Vector3 objPos = GetMouseWorldPos();
        objPos.z = transform.position.z;
        Vector3 d = objPos - transform.position;
        float mag = d.magnitude;
        // Normalized direction times distance times Force equals the raw offset times Force, so
        // the pull grows linearly with distance: 0.4 units away gives a force of 20.
        Vector3 f = d.normalized * (mag * Force);
        rb.AddForce(f);
        if (mag <= DragCircle) rb.drag = DragInCircle;
        else rb.drag = DragOutCircle;
        // Speed is clamped after the force is added, so fast mouse moves cannot push the object
        // past 10 units per second.
        if (rb.velocity.magnitude > MaxVelocity) rb.velocity = rb.velocity.normalized * MaxVelocity;
    }

    void OnMouseUp()
    {
        rb.drag = dragOld;
        rb.angularDrag = 0.05f;
        foreach (Transform child in transform)
        {
            // Only children tagged object are put back on layer 0; other children keep their
            // layer.
            if(child.tag =="object")
            child.gameObject.layer = 0; //set back to default
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Every DropObject in the scene is scanned, and only the one whose GameObject owns the
        // entered collider is judged.
        DropObject[] instances = FindObjectsOfType(typeof(DropObject)) as DropObject[];
        Debug.Log ("Found " + instances.Length.ToString() + " instances with DropObject script attached");

        foreach (DropObject dropObj in instances)
        {
            print(dropObj);
            if (collision.gameObject == dropObj.gameObject)
            {
                print("!!!! collision " + collision.gameObject.name + " matches item: " + dropObj.gameObject.name
                    + "  " + (collision.gameObject.name == dropObj.gameObject.name).ToString());

                print("Item children: " + dropObj.transform.childCount.ToString() + ". Collision children: " + gameObject.transform.childCount.ToString());
                // Different child counts fail at once, before any name comparison.
                if (dropObj.transform.childCount != gameObject.transform.childCount)
                {
                    NotTheSame(dropObj);
                    return;
                }

                // checks counts name matches over every child pair, and iter counts target
                // children already scanned.
                int iter = 0;
                int checks = 0;
                for (int i = 0; i < dropObj.transform.childCount; i++)
                {
                    SpriteRenderer checkComp = dropObj.transform.GetChild(i).GetComponent<SpriteRenderer>();
                    for (int j = 0; j < gameObject.transform.childCount; j++)
                    {
                        SpriteRenderer itemComp = gameObject.transform.GetChild(j).GetComponent<SpriteRenderer>();
                        // A SpriteRenderer's name is its GameObject's name, so children match by
                        // object name, and a repeated name can be counted more than once.
                        if (itemComp.name == checkComp.name)
                        {
                            print(itemComp.name + " matches " + checkComp.name);
                            checks++;
                        }

                        // checks is cumulative, so this fails only when nothing has matched at all
                        // by the last child of this object.
                        if (j >= gameObject.transform.childCount - 1 && checks == 0)
                        {
                            NotTheSame(dropObj);
                            return;

                        }
                        // Success comes once matches reach the target's child count. Example:
                        // target A,B and this object B,A: A matches at j=1 (checks 1), then B
                        // matches at j=0 of the next pass (checks 2), which equals 2.
                        if (checks >= dropObj.transform.childCount)
                        {
                            print("ITEM IS COMPLETELY THE SAME!!!!");
                            
                            // The int overload of Random.Range excludes the upper bound, so this
                            // picks 0 or 1, one of two coin sounds.
                            switch (Random.Range(0,2))
                            {
                                case 0:
                                    TheSfxManager.PlaySound(TheSfxManager.coin);
                                    break;
                                case 1:
                                    TheSfxManager.PlaySound(TheSfxManager.coin2);
                                    break;
                            }
                            
                            // PersonLogic is searched from the drop target upward, before the
                            // target is destroyed below.
                            dropObj.gameObject.GetComponentInParent<PersonLogic>().exclaim.SetActive(false);
                            dropObj.gameObject.GetComponentInParent<PersonLogic>().checkbox.SetActive(true);
                            dropObj.gameObject.GetComponentInParent<PersonLogic>().MoveFaster();
                            TheGameManager.addScore(1);


                            Destroy(dropObj.gameObject);
                            Destroy(gameObject);
                            return;
                        }
                    }
                    iter++;
                    // After the last target child has been scanned without a full match, the item
                    // counts as different.
                    if (iter >= dropObj.transform.childCount)
                    {
                        NotTheSame(dropObj);
                        return;
                    }



                }
            }
            else
            {
                print("no collision " + collision.gameObject.name + " - " + dropObj.gameObject.name
                    + "  " + (collision.gameObject.name == dropObj.gameObject.name).ToString());
            }

        }

    }
        
    /// <summary>
    /// Mismatch outcome: wrong sound, wrong mark and a score change of minus one, then both objects
    /// are destroyed. A null item does nothing.
    /// </summary>
    void NotTheSame(DropObject item)
    {
        if (item != null)
        {
            print("Item not completely the same!");
            TheSfxManager.PlaySound(TheSfxManager.wrongitem);
            item.gameObject.GetComponentInParent<PersonLogic>().exclaim.SetActive(false);
            item.gameObject.GetComponentInParent<PersonLogic>().wrongbox.SetActive(true);
            item.gameObject.GetComponentInParent<PersonLogic>().MoveFaster();
            TheGameManager.addScore(-1);
            Destroy(item.gameObject);
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "belt" && !sfxHitOnce)
        {
            // Picks one of three bump sounds, since the upper bound 3 is exclusive.
            switch (Random.Range(0,3))
            {
                case 0: TheSfxManager.PlaySound(TheSfxManager.bump);
                    break;
                case 1:
                    TheSfxManager.PlaySound(TheSfxManager.bump2);
                    break;
                case 2:
                    TheSfxManager.PlaySound(TheSfxManager.bump3);
                    break;
             }
                sfxHitOnce = true;
        }
    }


}
