/*
 * On start, each person finds the scene's SfxManager, PeopleMachine and ObjectAssembly by tag. It
 * then builds a quest bubble above itself holding exclaim, check and exit icons. A copy of an item
 * reserved from ObjectAssembly is placed in the bubble as a drop target. Movement comes from a
 * kinematic Rigidbody2D whose velocity is set after PeopleMachine.spawnAtTime seconds.
 */
using UnityEngine;

public class PersonLogic : MonoBehaviour
{
    private PeopleMachine ThePeopleMachine;
    private ObjectAssembly TheObjectAssembly;
    private SfxManager TheSfxManager;
    public GameObject exclaim;
    public GameObject checkbox;
    public GameObject wrongbox;
    private Rigidbody2D rb;
    private GameObject quest;
    private Vector3 spawnLoc;
    
    void Start()
    {
        // The bubble is anchored 2.23 units above the person.
        spawnLoc = new Vector3(transform.position.x, transform.position.y+2.23f,transform.position.z);
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
        ThePeopleMachine = GameObject.FindGameObjectWithTag("PeopleMachine").GetComponent<PeopleMachine>();
        TheObjectAssembly = GameObject.FindGameObjectWithTag("AssemblyMachine").GetComponent<ObjectAssembly>();
        Invoke("StartMoving", ThePeopleMachine.spawnAtTime);

        GameObject aCanvas = (GameObject)Instantiate(Resources.Load("quest"), spawnLoc, Quaternion.identity);
        aCanvas.transform.parent = this.gameObject.transform;
        exclaim = (GameObject)Instantiate(Resources.Load("exclaim"), spawnLoc, Quaternion.identity);
        exclaim.transform.parent = aCanvas.transform;
        // The quest prefab's children act as anchors: child 0 for the item, 1 for the exclamation,
        // and 2 for both the check and exit icons, which start hidden.
        Vector3 exclaimPos = aCanvas.transform.GetChild(1).position;
        exclaim.transform.position = exclaimPos;
        checkbox = (GameObject)Instantiate(Resources.Load("check"), spawnLoc, Quaternion.identity);
        checkbox.transform.parent = aCanvas.transform;
        Vector3 checkPos = aCanvas.transform.GetChild(2).position;
        checkbox.transform.position = checkPos;
        checkbox.SetActive(false);
        wrongbox = (GameObject)Instantiate(Resources.Load("exit"), spawnLoc, Quaternion.identity);
        wrongbox.transform.parent = aCanvas.transform;
        Vector3 wrongPos = aCanvas.transform.GetChild(2).position;
        wrongbox.transform.position = wrongPos;
        wrongbox.SetActive(false);


        Vector3 questPos = aCanvas.transform.GetChild(0).position;


        // The copy loses dragging and its composite collider and is made kinematic, so it stays
        // put as a display rather than a draggable item.
        GameObject NewSlot = Instantiate(TheObjectAssembly.ReserveItem());
        NewSlot.SetActive(true);
        Destroy(NewSlot.GetComponent<DragObject>());
        NewSlot.GetComponent<Rigidbody2D>().isKinematic = true;
        Destroy(NewSlot.GetComponent<CompositeCollider2D>());
        TheObjectAssembly.SpawnSpecific(NewSlot);
        NewSlot.transform.parent = gameObject.transform;
        NewSlot.transform.position = questPos;
        int so = 1;
        Vector3 euler = this.transform.eulerAngles;
        // Only the z rotation is random; x and y come from the person.
        euler.z = UnityEngine.Random.Range(0f, 360f);
        NewSlot.transform.eulerAngles = euler;
        NewSlot.AddComponent<BoxCollider2D>();
        NewSlot.GetComponent<BoxCollider2D>().isTrigger = true;
        // The trigger collider and DropObject turn the slot into a drop target whose CorrectObject
        // is the slot copy itself.
        NewSlot.AddComponent<DropObject>();
        NewSlot.GetComponent<DropObject>().CorrectObject = NewSlot;
        foreach (Transform child in NewSlot.transform)
        {
            SpriteRenderer childSprite = child.GetComponent<SpriteRenderer>();
            SpriteRenderer thisSprite = aCanvas.GetComponent<SpriteRenderer>();
            // Because so starts at 1 and drops each pass, children draw at bubble+21, +20, +19,
            // and so on, so the first child is on top.
            childSprite.sortingOrder = thisSprite.sortingOrder + 20 + so;
            so = so - 1;
            if (child.GetComponent<PolygonCollider2D>() != null)
            {
                Destroy(child.GetComponent<PolygonCollider2D>());
            }
        }
        // StartMoving and MoveFaster need rb, which is only set here at the end of Start.
        rb = this.gameObject.AddComponent<Rigidbody2D>();
        rb.isKinematic = true;

    }

    void Update() {


    }
    void StartMoving() {
        // With the default speed of -1, the person moves left at 1 unit per second.
        rb.velocity = new Vector2(ThePeopleMachine.speed, 0);
    }

    public void MoveFaster() {
      // Triples the current speed, so -1 becomes -3.
      rb.velocity = new Vector2(ThePeopleMachine.speed*3, 0);
    }

}
