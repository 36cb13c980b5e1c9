/*
 * When this object stays inside a trigger tagged belt_drop, it moves to layer 7 and turns off
 * collisions between layers 6 and 7, which affects every object on those layers, not just this
 * one.
 */
using UnityEngine;

public class ObjectScript : MonoBehaviour
{
    private GameObject belt;
    private SfxManager TheSfxManager;
    private bool hitOnce = false;

    void Awake()
    {
        belt = GameObject.FindGameObjectWithTag("belt");
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "belt_drop")
        {
            gameObject.layer = 7;
            Physics2D.IgnoreLayerCollision(6, 7);
        }
    }

}
