/*
 * Sets this object's existing Rigidbody2D to a constant horizontal velocity of speed once, at
 * start.
 */
using UnityEngine;

public class tilingMover : MonoBehaviour
{
    public int speed;
    private Rigidbody2D rb;

    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(speed, 0);
    }
}
