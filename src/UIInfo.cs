using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// shopHolder is set in the Inspector. ItemID and PriceTXT are private and not serialized.
/// </summary>
public class UIInfo : MonoBehaviour
{
    string ItemID;
    [SerializeField] GameObject shopHolder;
    Text PriceTXT;
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
