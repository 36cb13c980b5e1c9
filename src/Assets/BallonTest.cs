using UnityEngine;

public class BallonTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        float speed = 10f;

        Rigidbody2D rb2d = gameObject.GetComponent<Rigidbody2D>();
        rb2d.drag = 2f;
        rb2d.gravityScale = -0.5f;
        rb2d.velocity = new Vector3(1f, -2f, 0f);
        rb2d.mass = 0.1f;

        //normalise to be a unit vector,
        // then multiply by desired speed
        rb2d.velocity = rb2d.velocity.normalized * speed;
    }
}
