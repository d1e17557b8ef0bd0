/*
 * On destruction, removes this enemy from the WaveSpawner's spawnedEnemies list if an object
 * tagged WaveSpawner still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveTracker : MonoBehaviour
{
    private void OnDestroy()
    {
        if (GameObject.FindGameObjectWithTag("WaveSpawner") != null) 
            GameObject.FindGameObjectWithTag("WaveSpawner").GetComponent<WaveSpawner>().spawnedEnemies.Remove(this.gameObject);
       
    }
}
