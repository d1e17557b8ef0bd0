/*
 * Carries the Damage value read by whatever it hits, and destroys itself 7 seconds after it
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float Damage;

    void Start()
    {
        StartCoroutine(Destruction());
    }

    void Update()
    {

    }

    IEnumerator Destruction()
    {
        yield return new WaitForSeconds(7f);
        Destroy(gameObject);
    }
}
