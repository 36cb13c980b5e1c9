using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public float moveModifier = 0.5f;
    Vector3 pz;
    Vector3 StartPos;
    // Start is called before the first frame update
    void Start()
    {
        StartPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 posToMouse = Camera.main.ScreenToViewportPoint(Input.mousePosition);

        posToMouse.z = 0f;
        gameObject.transform.position = posToMouse;

        transform.position = new Vector3(StartPos.x - posToMouse.x * moveModifier, StartPos.y - posToMouse.y * moveModifier, 0f);
    }
}
