/*
 * Trades the player's collected resource amount for wood, stone and diamonds and shows all four
 * counts. Update reads ResourceAmount from the player's PlayerController and refreshes the labels
 * each frame. The buy methods check and subtract from that same field, so they spend the live
 * amount, not the displayed copy. ShopButtonScript reads and spends the wood, stone and diamonds
 * fields here.
 */
using UnityEngine;
using TMPro;

public class ResourcesShop : MonoBehaviour
{
    public float wood;
    public float stone;
    public float diamonds;
    [SerializeField] private TMP_Text _wood;
    [SerializeField] private TMP_Text _stone;
    [SerializeField] private TMP_Text _diamonds;
    [SerializeField] private TMP_Text _resources;

    private float resources;

    [SerializeField]private GameObject player;

    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
        // resources is only for display; purchases go through the PlayerController field.
        resources = player.GetComponent<PlayerController>().ResourceAmount;
        _wood.text = wood.ToString();
        _stone.text = stone.ToString();
        _diamonds.text = diamonds.ToString();
        _resources.text = resources.ToString();

    }

    public void BuyWood()
    {
        {
            // Costs 1 resource for 3 wood; e.g. 2.5 resources become 1.5 and wood rises by 3.
            if (player.GetComponent<PlayerController>().ResourceAmount >= 1)
            {
                wood = wood + 3;
                player.GetComponent<PlayerController>().ResourceAmount = player.GetComponent<PlayerController>().ResourceAmount - 1;
            }
        }
    }

    public void BuyStone()
    {
        {
            // Costs 2 resources for 2 stone.
            if (player.GetComponent<PlayerController>().ResourceAmount >= 2)
            {
                stone = stone + 2;
                player.GetComponent<PlayerController>().ResourceAmount = player.GetComponent<PlayerController>().ResourceAmount - 2;
            }
        }
    }

    public void BuyDiamonds()
    {
        {
            // Costs 3 resources for 1 diamond; below 3, the click does nothing.
            if (player.GetComponent<PlayerController>().ResourceAmount >= 3)
            {
                diamonds = diamonds + 1;
                player.GetComponent<PlayerController>().ResourceAmount = player.GetComponent<PlayerController>().ResourceAmount - 3;
            }
        }
    }



   
}
