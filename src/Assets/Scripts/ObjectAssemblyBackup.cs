/*
 * Spawns a set number of random composite objects at this component's position, one per second
 * after a delay. Start schedules each Spawn call through Invoke, Spawn picks a kind, and
 * SpawnUmbrella or SpawnKeychain builds it from randomly chosen prefab parts under a fresh empty
 * parent object. That parent gets the Rigidbody2D and DragObject, so the parts move and are
 * dragged as one body while each part keeps its own collider. Position and rotation are captured
 * once in Start and reused for every spawn.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ObjectAssemblyBackup : MonoBehaviour
{
    public int objectsToSpawn = 5;
    public int spawnTime = 1;
    /// <summary>
    /// Overwritten by each spawn, so it refers only to the most recently built parent.
    /// </summary>
    private GameObject parentRandomObj;
    private int spawned = 0;
    /// <summary>
    /// Captured once in Start, so moving this object afterwards does not change where later spawns
    /// appear.
    /// </summary>
    private Vector3 spawnLocation;
    private Quaternion spawnRotation;
    public GameObject[] items;
    public GameObject[] umb_pat;
    public GameObject[] umb_top;
    public GameObject[] umb_bot;
    public GameObject[] key_chain;
    public GameObject[] key_key;

    void Start()
    {
        spawnLocation = transform.position;
        spawnRotation = transform.rotation;
        for (int i = 0; i < objectsToSpawn; i++)
        {
            // Delays grow by one second per object: with spawnTime 1 and five objects, Spawn runs
            // at 1, 2, 3, 4 and 5 seconds.
            Invoke("Spawn", spawnTime + spawned);
            spawned++;
        }
    }

  private void Spawn()
    {
        // Only results 0 and 1 build anything, so the length of items sets the number of choices;
        // with more than two entries the other results spawn nothing.
        int rnd = UnityEngine.Random.Range(0, items.Length);
        if (rnd == 0)
        {
            SpawnUmbrella();
        }
        else if (rnd == 1)
        {
            SpawnKeychain();
        }
    }
  
    private void SpawnKeychain()
    {
        parentRandomObj = new GameObject("parentObj_Keychain");
        parentRandomObj.transform.position = spawnLocation;

        int rndChain = UnityEngine.Random.Range(0, key_chain.Length);
        GameObject newObj = Instantiate(key_chain[rndChain], spawnLocation, spawnRotation);
        newObj.AddComponent<PolygonCollider2D>();
        newObj.transform.parent = parentRandomObj.transform;

        // Between zero and three keys, placed in turn below, right of and above the chain, each
        // turned 90 degrees further than the last.
        int num = UnityEngine.Random.Range(0, 4);
        Vector3 offset0 = new Vector3(0.0f, -0.5f, 0);
        Quaternion rot0 = Quaternion.AngleAxis(0, Vector3.forward);

        Vector3 offset90 = new Vector3(0.5f, 0.0f, 0);
        Quaternion rot90 = Quaternion.AngleAxis(90, Vector3.forward);

        Vector3 offset180 = new Vector3(0.0f, 0.5f, 0);
        Quaternion rot180 = Quaternion.AngleAxis(180, Vector3.forward);

        Vector3 offset270 = new Vector3(-0.5f, 0.0f, 0);
        Quaternion rot270 = Quaternion.AngleAxis(270, Vector3.forward);

        for (int keyZ = 0; keyZ < num; keyZ++)
        {
            // Lower bound 1 means the first key_key entry is never chosen.
            int rndKey = UnityEngine.Random.Range(1, key_key.Length);
            Vector3 spawnOffset;
            Quaternion spawnRot;
            if (keyZ == 0)
            {
                spawnOffset = offset0;
                spawnRot = rot0;
            }
            else if (keyZ == 1)
            {
                spawnOffset = offset90;
                spawnRot = rot90;
            }
            else if (keyZ == 2)
            {
                spawnOffset = offset180;
                spawnRot = rot180;
            }
            else
            {
                spawnOffset = offset270;
                spawnRot = rot270;
            }

            GameObject keyObj = Instantiate(key_key[rndKey], spawnLocation + spawnOffset, spawnRot);
            keyObj.AddComponent<PolygonCollider2D>();
            keyObj.transform.parent = parentRandomObj.transform;
        }
        

        parentRandomObj.AddComponent<Rigidbody2D>();
        parentRandomObj.AddComponent<DragObject>();
    }

    private void SpawnUmbrella()
    {
        parentRandomObj = new GameObject("parentObj_Umbrella");
        parentRandomObj.transform.position = spawnLocation;

        int rndPat = UnityEngine.Random.Range(0, umb_pat.Length);
        int rndTop = UnityEngine.Random.Range(0, umb_top.Length);
        int rndBot = UnityEngine.Random.Range(0, umb_bot.Length);
        GameObject newObj0 = Instantiate(umb_pat[rndPat], spawnLocation, Quaternion.identity);
        newObj0.transform.parent = parentRandomObj.transform;
        // The pattern is drawn at one third opacity and, unlike the other parts, gets no collider.
        Color tmp0 = newObj0.GetComponent<SpriteRenderer>().color;
        tmp0.a = .33f;
        newObj0.GetComponent<SpriteRenderer>().color = tmp0;

        GameObject newObj1 = Instantiate(umb_top[rndTop], spawnLocation, Quaternion.identity);
        newObj1.AddComponent<PolygonCollider2D>();
        newObj1.transform.parent = parentRandomObj.transform;

        // The lower part sits 1.6 units below the top part.
        GameObject newObj2 = Instantiate(umb_bot[rndBot], new Vector3(spawnLocation.x, spawnLocation.y - 1.6f, spawnLocation.z), Quaternion.identity);
        newObj2.AddComponent<PolygonCollider2D>();
        newObj2.transform.parent = parentRandomObj.transform;

        parentRandomObj.AddComponent<Rigidbody2D>();
        parentRandomObj.AddComponent<DragObject>();
    }

    public GameObject RequestItem()
    {
        return null;
    }

    public GameObject RequestSpecific()
    {
        return null;
    }
}
