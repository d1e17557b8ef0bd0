/*
 * Backs one shop button that spends wood, stone and diamonds on either a module spawned next to
 * the player or a Shootin upgrade flag. Update copies the three counts from ResourcesShop each
 * frame. The buy methods compare these counts with this button's own costs. On success they
 * subtract the costs in ResourcesShop and keep the new totals locally. Start finds the player
 * through its PlayerController and fills in the cost labels.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ShopButtonScript : MonoBehaviour
{
    [SerializeField]
    private GameObject module;
    [SerializeField]
    private TMP_Text description;
    [SerializeField]
    private Image image;
    [SerializeField]
    private float woodcost;
    [SerializeField]
    private float stonecost;
    [SerializeField]
    private float diamondcost;
    private float resources;
    [SerializeField]
    private GameObject player;
    /// <summary>
    /// Local copies of the ResourcesShop counts, refreshed by Update and after each purchase; every
    /// cost check reads these copies.
    /// </summary>
    private float wood;
    private float stone;
    private float diamonds;

    [SerializeField]
    private TMP_Text _woodcosttext;
    [SerializeField]
    private TMP_Text _stonecosttext;
    [SerializeField]
    private TMP_Text _dimaondcosttext;


    private void Start()
    {
        // Replaces any player set in the inspector with the first PlayerController found in the
        // scene.
        player = FindObjectOfType<PlayerController>().gameObject;
        resources = player.GetComponent<PlayerController>().ResourceAmount;
        _woodcosttext.text = "Wood:" + woodcost.ToString();
        _stonecosttext.text = "Stone:" + stonecost.ToString();
        _dimaondcosttext.text = "Diamonds:" + diamondcost.ToString();

    }
    public void Buy()
    {
        // All three costs must be met, and a cost of zero always passes for its resource. E.g.
        // woodcost 3 with wood 2 fails even if stone and diamonds suffice.
        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {

            // The module spawns 1.1 in front of the player, so a player at (10,0,0) facing +x
            // spawns it at (11.1,0,0).
            var b = Instantiate(module, player.transform.position + player.transform.forward * 1.1f, Quaternion.identity);
            // Drops the "(Clone)" suffix that Instantiate adds, because PlayerController passes
            // the picked-up object's name to AntEntity.AddModule.
            b.name = module.name;
            // The chained assignment subtracts in ResourcesShop and stores the result locally at
            // once; e.g. wood 5 and woodcost 3 leave 2 in both.
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;
            Debug.Log("worked");

        }
        else
            Debug.Log("Broken shit");
        Debug.Log(wood);

    }

    /// <summary>
    /// Each ability purchase uses the same check and deduction as Buy but only sets one upgrade
    /// flag on the player's Shootin. Buying again charges again and leaves the flag true.
    /// </summary>
    public void BuyDefaultAbility()
    {

        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {

            // Adds the delayed side split to default shots.
            player.GetComponent<Shootin>().updateddefaut = true;
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;

        }
        
    }
    public void BuyBigAbility()
    {
        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {

            // Scales big bullets by a further 1.5.
            player.GetComponent<Shootin>().updatedbig = true;
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;

        }
    }

    public void BuyBurstAbility()
    {
        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {

            // Adds a fourth bullet to each burst.
            player.GetComponent<Shootin>().updatedburst = true;
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;

        }
    }

    public void BuyLaserAbility()
    {
        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {


            // Rescales the laser beam object.
            player.GetComponent<Shootin>().updatedlaser = true;
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;

        }
    }

    public void BuyShotgunAbility()
    {
        if (wood >= woodcost && stone >= stonecost && diamonds >= diamondcost)
        {

            // Adds a backward bullet to shotgun shots.
            player.GetComponent<Shootin>().updatedshotgun = true;
            wood = FindObjectOfType<ResourcesShop>().wood = FindObjectOfType<ResourcesShop>().wood - woodcost;
            stone = FindObjectOfType<ResourcesShop>().stone = FindObjectOfType<ResourcesShop>().stone - stonecost;
            diamonds = FindObjectOfType<ResourcesShop>().diamonds = FindObjectOfType<ResourcesShop>().diamonds - diamondcost;

        }
    }

    private void Update()
    {
        // Runs every frame, so a purchase made through ResourcesShop is seen by this button's next
        // click.
        wood = FindObjectOfType<ResourcesShop>().wood;
        stone = FindObjectOfType<ResourcesShop>().stone;
        diamonds = FindObjectOfType<ResourcesShop>().diamonds;

    }
}
