/*
 * Moves a belt segment's Rigidbody2D by a fixed velocity each frame. When the segment enters a
 * trigger tagged belt_kill, it spawns a copy of itself further back and destroys the original, so
 * segments keep cycling along the belt.
 */
using UnityEngine;

public class ConveyorBelt : MonoBehaviour
{
    private Rigidbody2D rb;
    public Vector2 velocity;
    public GameObject belt;
    SfxManager TheSfxManager;
    // Start is called before the first frame update
    void Start()
    {
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
        rb = GetComponent<Rigidbody2D>();

        belt = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        rb.MovePosition(rb.position + velocity * Time.fixedDeltaTime);

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "belt_kill")
        {
            // The copy is placed three of this segment's x-scales to the left, so with a
            // localScale.x of 2 it lands 6 units back.
            Instantiate(belt, new Vector3(transform.position.x - transform.localScale.x * 3, transform.position.y, transform.position.z), Quaternion.identity);
            Destroy(gameObject);
        }
    }

}
