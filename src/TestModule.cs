using UnityEngine;

/// <summary>
/// Inspector-only holder for a health and speed value. It has no behaviour.
/// </summary>
public class TestModule : MonoBehaviour
{
    public int _health;
    

    public int movingSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
