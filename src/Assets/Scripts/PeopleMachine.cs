/*
 * Spawns spawnInt people at this object's position on delayed timers. Each person is built from
 * parentPersonObj plus one random top and one random bottom sprite piece, parented under it. Each
 * person then gets a PersonLogic component.
 */
using UnityEngine;

public class PeopleMachine : MonoBehaviour
{
    public int spawnInt = 5;
    public int speed = -1;
    public int spawnAtTime = 1;
    public float spawnIntervalMin = 1f;
    public float spawnIntervalMax = 5f;
    public GameObject parentPersonObj; 


    private Vector3 spawnLocation;
    private int spawned = 0;

    public GameObject[] man_top;
    public GameObject[] man_bot;

    void Start()
    {
      spawnLocation = transform.position;
      for(int i = 0; i<spawnInt; i++) {
        float delay = UnityEngine.Random.Range(spawnIntervalMin, spawnIntervalMax);
        // The i-th spawn fires at spawnIntervalMin*i plus a random extra between the min and max,
        // so spawns can arrive out of loop order. For example, with min 1 and max 5, i=2 fires
        // between 3 and 7 seconds.
        Invoke("Spawn", spawnIntervalMin*i + delay);
      }

    }

    void Spawn() 
    {
       GameObject mainMan = Instantiate(parentPersonObj);
       mainMan.transform.position = spawnLocation;

       int rndTop = UnityEngine.Random.Range(0, man_top.Length);
       int rndBot = UnityEngine.Random.Range(0, man_bot.Length);
       GameObject newObj1 = Instantiate(man_top[rndTop], spawnLocation, Quaternion.identity);
       newObj1.transform.parent = mainMan.transform;
       // Each later person gets a lower order (-10, -11, ...), so earlier spawns draw in front of
       // later ones.
       newObj1.GetComponent<SpriteRenderer>().sortingOrder = -10-spawned;

       // The bottom piece sits 1.6 units below the top piece.
       GameObject newObj2 = Instantiate(man_bot[rndBot], new Vector3(spawnLocation.x, spawnLocation.y - 1.6f, spawnLocation.z), Quaternion.identity);
       newObj2.transform.parent = mainMan.transform;
       newObj2.GetComponent<SpriteRenderer>().sortingOrder = -10 - spawned;

       mainMan.AddComponent<PersonLogic>();

       // This count only feeds the sorting order above.
       spawned += 1;
    }
}
