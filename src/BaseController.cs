/*
 * Tracks a base's health. Enemy bullets entering its trigger take three times their Damage,
 * TakingDamage subtracts directly, and a coroutine heals in steps while health is below the
 * maximum. Update shows the value, clamps it to 0..maxhealth, and destroys the base at 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class BaseController : MonoBehaviour
{
    [SerializeField] float health;
    [SerializeField] float maxhealth;
    [SerializeField] float healingTime;
    [SerializeField] float healingAtOnce;
    [SerializeField] float buyingRange;
    [SerializeField] GameObject player;
    public TMP_Text healthtext;

    [SerializeField] GameObject shop;

    // Start is called before the first frame update
    void Start()
    {
        health = maxhealth;
        StartCoroutine(Healing());
    }

    // Update is called once per frame
    void Update()
    {
        // The text is written before the clamp, so a value pushed past the limits by a heal or hit
        // shows for one frame.
        healthtext.text = "Health:" + health.ToString();
        health = Mathf.Clamp(health, 0, maxhealth);

        if(health <= 0)
        {
            Destroy(gameObject);
        }

    }

    private void OnTriggerEnter(Collider other)
    {

        if(other.tag == "EnemyBullet")
        {
            Debug.Log("damagebase");
            // The bullet must carry an EnemyBullet component; a Damage of 4 removes 12 health.
            health -= other.GetComponent<EnemyBullet>().Damage * 3;
            Destroy(other.gameObject);

        }
    }

    public void TakingDamage(float Damage)
    {
        health = health - Damage;
    }

    IEnumerator Healing()
    {
        while (true)
        {
            // Example: with maxhealth 100, health 95 and healingAtOnce 10 this gives 105, which
            // Update clamps to 100; at full health the loop waits one frame per check.
            if (health < maxhealth)
            {
                health += healingAtOnce;
                yield return new WaitForSeconds(healingTime);
                Debug.Log("Heal");
            }
            else yield return null;
        }
    }
}
