using UnityEngine;

public class TrailQueue : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        Renderer r = GetComponent<Renderer>();
        if (r)
        {
            // Queue 4000 draws the trail after the geometry and transparent queues so it stays on
            // top.
            r.materials[0].renderQueue = 4000;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
