using UnityEngine;

/// <summary>
/// Holds a player ID that only this class can assign.
/// </summary>
public class Player : MonoBehaviour
{
    public ulong UID { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
