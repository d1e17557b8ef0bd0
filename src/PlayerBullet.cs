/*
 * Each frame copies its damage from the first Shootin component found in the scene.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public float Damage;
    
    void Update()
    {
        Damage = FindObjectOfType<Shootin>().Damage;
    }
}
