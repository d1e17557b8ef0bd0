using UnityEngine;

public class Resource : MonoBehaviour
{
    /// <summary>
    /// Amount this pickup is worth, set per instance in the Inspector.
    /// </summary>
    public int ResourceValue;

    
}
