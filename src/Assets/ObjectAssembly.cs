/*
 * Builds randomized umbrella and keychain items from prefab parts and releases them one at a time
 * from this object's position. Awake fills spawnQueue with inactive items and a parallel
 * spawnReserved list. It then starts one delayed coroutine per item, so item i turns on after
 * spawnTime + i seconds. ReserveItem lets callers claim a queued item a few places ahead of those
 * already released. The Return methods build the same shapes at a given position without physics,
 * colliders or queuing, and they leave them active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectAssembly : MonoBehaviour
{
    /// <summary>
    /// Shared by every builder and overwritten on each call, so callers rely on the returned
    /// reference.
    /// </summary>
    private GameObject parentRandomObj;
    /// <summary>
    /// Number of coroutines started so far, used as the extra delay for the next one.
    /// </summary>
    private int spawned;
    /// <summary>
    /// Number of items activated so far; ReserveItem picks queue indices relative to it.
    /// </summary>
    private int activeSpawn;
    public int objectsToSpawn = 60;
    private int requested;
    private Vector3 spawnLocation;
    private Quaternion spawnRotation;


    public List<GameObject> spawnQueue = new List<GameObject>();
    /// <summary>
    /// Parallel to spawnQueue: an entry becomes true once ReserveItem has handed that index out.
    /// </summary>
    public List<bool> spawnReserved = new List<bool>();
    public int spawnTime = 1;
    public int minFromQueue = 1;
    public int maxFromQueue = 5;
    public GameObject[] items;
    public GameObject[] umb_pat;
    public GameObject[] umb_top;
    public GameObject[] umb_bot;
    public GameObject[] key_chain;
    public GameObject[] key_key;

    SfxManager TheSfxManager;

    void Awake()
    {
        

        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();

        // Position and rotation are captured once here and used by every queued build.
        spawnLocation = transform.position;
        spawnRotation = transform.rotation;
        for (int i = 0; i < objectsToSpawn; i++)
        {
            spawnQueue.Add(Request());
            spawnReserved.Add(false);
        }
        for (int i = 0; i < spawnQueue.Count; i++)
        {
            
            // The delay is spawnTime plus the index: with spawnTime 1, item 0 appears after 1
            // second and item 59 after 60.
            StartCoroutine(Spawn(spawnTime + spawned, spawnQueue[i]));
            spawned++;
        }
    }

    

    System.Collections.IEnumerator Spawn(int timer, GameObject toSpawn)
    {
        yield return new WaitForSeconds(timer);
        // Counted before activation so ReserveItem treats this item as released from now on.
        activeSpawn++;
        toSpawn.SetActive(true);
    }

    GameObject Request()
    {
        // Only indices 0 and 1 produce an item. The items array is used just for its length, and
        // any higher index returns null.
        int itemType = Random.Range(0, items.Length);
        //random umbrella build
        if (itemType == 0) //umbrella
        {
            GameObject itemUmbrella = RequestUmbrella();
            // Physics, dragging and a composite collider are added to the parent, which stays off
            // until its Spawn coroutine runs.
            itemUmbrella.AddComponent<Rigidbody2D>();
            itemUmbrella.AddComponent<DragObject>();
            itemUmbrella.AddComponent<CompositeCollider2D>();
            itemUmbrella.SetActive(false);
            return (itemUmbrella);
        }
        else if (itemType == 1) //keychain
        {
            GameObject itemKeychain = RequestKeychain();
            itemKeychain.AddComponent<Rigidbody2D>();
            itemKeychain.AddComponent<DragObject>();
            itemKeychain.AddComponent<CompositeCollider2D>();
            itemKeychain.SetActive(false);
            return (itemKeychain);
        }
        return (null);
    }

    GameObject RequestKeychain()
    {
        parentRandomObj = new GameObject("parentObj_Keychain");
        parentRandomObj.transform.position = spawnLocation;

        int chain_r = Random.Range(0, key_chain.Length);
        GameObject keychain = Instantiate(key_chain[chain_r], spawnLocation, spawnRotation);
        keychain.AddComponent<PolygonCollider2D>();
        keychain.transform.parent = parentRandomObj.transform;

        // The int upper bound is exclusive, so a keychain gets 0 to 3 keys.
        int keyQuantity = Random.Range(0, 4);

        // Four slots half a unit below, right of, above and left of the ring, with each key turned
        // a further 90 degrees.
        Vector3 keyDir0 = new Vector3(0f, -0.5f, 0f);
        Quaternion keyRot0 = Quaternion.AngleAxis(0f, Vector3.forward);
        Vector3 keyDir1 = new Vector3(0.5f, 0f, 0f);
        Quaternion keyRot1 = Quaternion.AngleAxis(90f, Vector3.forward);
        Vector3 keyDir2 = new Vector3(0f, 0.5f, 0f);
        Quaternion keyRot2 = Quaternion.AngleAxis(180f, Vector3.forward);
        Vector3 keyDir3 = new Vector3(-0.5f, 0f, 0f);
        Quaternion keyRot3 = Quaternion.AngleAxis(270f, Vector3.forward);
        //instantiate key colors
        for (int i = 0; i < keyQuantity; i++)
        {
            // Starting at 1 skips key_key[0], so the array needs at least two entries.
            int key_r = Random.Range(1, key_key.Length);
            Vector3 keyDir;
            Quaternion keyRot;

            if (i == 0)
            {
                keyDir = keyDir0;
                keyRot = keyRot0;
            }
            else if (i == 1)
            {
                keyDir = keyDir1;
                keyRot = keyRot1;
            }
            else if (i == 2)
            {
                keyDir = keyDir2;
                keyRot = keyRot2;
            }
            else
            {
                // Reached only when i is 3, the last possible key.
                keyDir = keyDir3;
                keyRot = keyRot3;
            }

            GameObject key = Instantiate(key_key[key_r], spawnLocation + keyDir, keyRot);
            key.AddComponent<PolygonCollider2D>();
            key.transform.parent = parentRandomObj.transform;
        }
        return parentRandomObj;
    }

    GameObject RequestUmbrella()
    {
        parentRandomObj = new GameObject("parentObj_Umbrella");
        // The parent sits 0.8 below the spawn point, halfway between the top at the spawn point
        // and the bottom 1.6 below it.
        parentRandomObj.transform.position = new Vector3(spawnLocation.x, spawnLocation.y - 0.8f, spawnLocation.z);

        int pat_r = Random.Range(0, umb_pat.Length);
        int top_r = Random.Range(0, umb_top.Length);
        int bot_r = Random.Range(0, umb_bot.Length);
        GameObject itemInstance_pat = Instantiate(umb_pat[pat_r], spawnLocation, Quaternion.identity);
        itemInstance_pat.transform.parent = parentRandomObj.transform;
        Color instColor = itemInstance_pat.GetComponent<SpriteRenderer>().color;
        // The pattern overlay is drawn at one third opacity.
        instColor.a = 0.33f;
        itemInstance_pat.GetComponent<SpriteRenderer>().color = instColor;

        GameObject itemInstance_top = Instantiate(umb_top[top_r], spawnLocation, Quaternion.identity);
        // Only the top and bottom get polygon colliders; the pattern gets none.
        itemInstance_top.AddComponent<PolygonCollider2D>();
        itemInstance_top.transform.parent = parentRandomObj.transform;
        Vector3 spawnLocationDown = new Vector3(spawnLocation.x, spawnLocation.y - 1.6f, spawnLocation.z);
        GameObject itemInstance_bot = Instantiate(umb_bot[bot_r], spawnLocationDown, Quaternion.identity);
        itemInstance_bot.AddComponent<PolygonCollider2D>();
        itemInstance_bot.transform.parent = parentRandomObj.transform;
        return parentRandomObj;
    }

    /// <summary>
    /// Same type choice as Request, but the result is built at the given position and left active.
    /// </summary>
    public GameObject ReturnRandomObject(Vector3 spawnLocation)
    {
        int itemType = Random.Range(0, items.Length);
        if (itemType == 0)
        {
            return ReturnUmbrella(spawnLocation);
        }
        else if (itemType == 1)
        {
            return ReturnKeychain(spawnLocation);
        }

        return (null);
    }

    public GameObject ReturnUmbrella(Vector3 spawnLocation)
    {
        parentRandomObj = new GameObject("parentObj_Umbrella");
        parentRandomObj.transform.position = new Vector3(spawnLocation.x, spawnLocation.y - 0.8f, spawnLocation.z);

        int pat_r = Random.Range(0, umb_pat.Length);
        int top_r = Random.Range(0, umb_top.Length);
        int bot_r = Random.Range(0, umb_bot.Length);
        GameObject itemInstance_pat = Instantiate(umb_pat[pat_r], spawnLocation, Quaternion.identity);
        itemInstance_pat.transform.parent = parentRandomObj.transform;
        Color instColor = itemInstance_pat.GetComponent<SpriteRenderer>().color;
        instColor.a = 0.33f;
        itemInstance_pat.GetComponent<SpriteRenderer>().color = instColor;

        // Unlike RequestUmbrella, no colliders are added to any part here.
        GameObject itemInstance_top = Instantiate(umb_top[top_r], spawnLocation, Quaternion.identity);
        itemInstance_top.transform.parent = parentRandomObj.transform;
        Vector3 spawnLocationDown = new Vector3(spawnLocation.x, spawnLocation.y - 1.6f, spawnLocation.z);
        GameObject itemInstance_bot = Instantiate(umb_bot[bot_r], spawnLocationDown, Quaternion.identity);
        itemInstance_bot.transform.parent = parentRandomObj.transform;
        return parentRandomObj;
    }

    public GameObject ReserveItem()
    {
        int newIndex;
        int widen = 0;
        do
        {
            // The offset range grows by one on each retry. With min 1 and max 5, the first try
            // gives offsets 1 to 4 and the next gives 1 to 5, so activeSpawn 10 first yields an
            // index from 11 to 14.
            int randomChoise = Random.Range(minFromQueue, maxFromQueue + widen++);
            newIndex = activeSpawn + randomChoise;
            newIndex = Mathf.Max(newIndex, 0);
            // Clamped into the queue, so picks near the end land on the last index.
            newIndex = Mathf.Min(newIndex, objectsToSpawn - 1);
        } while (spawnReserved[newIndex] == true && spawnReserved.LastIndexOf(false) >= Mathf.Max(activeSpawn + minFromQueue, 0));
        spawnReserved[newIndex] = true;
        return spawnQueue[newIndex];
    }

    public GameObject ReturnKeychain(Vector3 spawnLocation)
    {
        parentRandomObj = new GameObject("parentObj_Keychain");
        parentRandomObj.transform.position = spawnLocation;

        int chain_r = Random.Range(0, key_chain.Length);
        // Uses the rotation captured in Awake, not anything from the parameter.
        GameObject keychain = Instantiate(key_chain[chain_r], spawnLocation, spawnRotation);
        keychain.transform.parent = parentRandomObj.transform;

        int keyQuantity = Random.Range(0, 4);

        Vector3 keyDir0 = new Vector3(0f, -0.5f, 0f);
        Quaternion keyRot0 = Quaternion.AngleAxis(0f, Vector3.forward);
        Vector3 keyDir1 = new Vector3(0.5f, 0f, 0f);
        Quaternion keyRot1 = Quaternion.AngleAxis(90f, Vector3.forward);
        Vector3 keyDir2 = new Vector3(0f, 0.5f, 0f);
        Quaternion keyRot2 = Quaternion.AngleAxis(180f, Vector3.forward);
        Vector3 keyDir3 = new Vector3(-0.5f, 0f, 0f);
        Quaternion keyRot3 = Quaternion.AngleAxis(270f, Vector3.forward);
        //instantiate key colors
        for (int i = 0; i < keyQuantity; i++)
        {
            // As in RequestKeychain, index 0 is skipped and 0 to 3 keys are placed around the
            // ring.
            int key_r = Random.Range(1, key_key.Length);
            Vector3 keyDir;
            Quaternion keyRot;

            if (i == 0)
            {
                keyDir = keyDir0;
                keyRot = keyRot0;
            }
            else if (i == 1)
            {
                keyDir = keyDir1;
                keyRot = keyRot1;
            }
            else if (i == 2)
            {
                keyDir = keyDir2;
                keyRot = keyRot2;
            }
            else 
            {
                keyDir = keyDir3;
                keyRot = keyRot3;
            }

            GameObject key = Instantiate(key_key[key_r], spawnLocation + keyDir, keyRot);
            key.transform.parent = parentRandomObj.transform;
        }

        return parentRandomObj;
    }

    public GameObject SpawnSpecific(GameObject spawnThis)
    {
        int randomChoise = Random.Range(minFromQueue, maxFromQueue);
        return (null);
    }

    System.Collections.IEnumerator initiateTemp(int time, GameObject item)
    {
        yield return new WaitForSeconds(time);
        Instantiate(item, spawnLocation, spawnRotation);
    }
    public GameObject RequestSpecific()
    {
        return (null);
    }
}
