/*
 * On start, finds the sound, game and person managers by their tags and appends every direct child
 * of CorrectObject to correctChildren.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropObject : MonoBehaviour
{
    SfxManager TheSfxManager;
    public List<GameObject> correctChildren = new List<GameObject>();
    GameManager gameManager;
    PersonLogic ThePersonLogic;
    public GameObject CorrectObject;
    private int checks;
    private int iterations;


    // Start is called before the first frame update
    void Start()
    {
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        ThePersonLogic = GameObject.FindGameObjectWithTag("PersonLogic").GetComponent<PersonLogic>();
        foreach (Transform child in CorrectObject.transform)
        {
            correctChildren.Add(child.gameObject);
        }
    }

    /// <summary>
    /// Climbs the transform parent chain until it reaches an object with no parent and returns that
    /// root; an object that already has no parent is returned unchanged.
    /// </summary>
    private GameObject GetTopParent(GameObject target)
    {
        while (target.transform.parent != null)
        {
            target = target.transform.parent.gameObject;
        }
        return target;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

    }
}
