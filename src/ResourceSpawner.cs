using UnityEngine;

public class ResourceSpawner : MonoBehaviour
{
    [SerializeField] private GameObject resource;
    [SerializeField] float instTimer;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The first spawn uses the inspector value of instTimer; after that, one spawn every 2
        // seconds.
        instTimer -= Time.deltaTime;
        if(instTimer <= 0)
        {
            // Drops the resource at a random point in a 10 by 10 square centred on the spawner.
            Instantiate(resource, transform.position + new Vector3(Random.Range(5f, -5f), 0f, Random.Range(5f, -5f)), Quaternion.identity);
            instTimer = 2f;
        }
    }

    void instantiating()
    {
    }
}
