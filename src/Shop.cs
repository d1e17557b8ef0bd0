/*
 * Opens the shop menu when the player presses F inside this trigger, closes it on Escape, and
 * closes it when the player leaves the trigger.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    [SerializeField] GameObject shopMenu;

    void Awake()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // GetKey is checked on every stay callback for as long as the key is held.
            if (Input.GetKey(KeyCode.F) && !shopMenu.active)
            {
                shopMenu.SetActive(true);
            }
        }

        if (other.gameObject.tag == "Player")
        {
            if (Input.GetKey(KeyCode.Escape) && shopMenu.active)
            {
                shopMenu.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the player leaving the trigger closes the menu.
        if (other.gameObject.tag == "Player")
        {
            shopMenu.SetActive(false);
        }
    }

}
