/*
 * Spawns enemies in waves. GenerateWave turns currWave times 10 into a budget, GenerateEnemies
 * spends it on random Enemy entries, and FixedUpdate releases the queue one enemy per interval at
 * spawn points taken in turn. A new wave starts once the queue is empty and every spawned enemy is
 * gone; EnemyWaveTracker and the null purge keep spawnedEnemies current. Passing wave 5 shows the
 * win object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WaveSpawner : MonoBehaviour
{
    [SerializeField]
    public List<Enemy> enemies = new List<Enemy>();
    public List<GameObject> enemiesToSpawn = new List<GameObject>();
    public List<GameObject> spawnedEnemies = new List<GameObject>();

    public int currWave = 0;
    private int waveValue;
    public Transform[] spawnLocation;
    public int spawnIndex;

    public int waveDuration;
    private float waveTimer;
    private float spawnInterval;
    private float spawnTimer;

    public GameObject youwon;

    public TMP_Text currentwave;

    
    void Start()
    {
        GenerateWave();
    }

    private void FixedUpdate()
    {
        // Destroyed objects compare equal to null in Unity, so this drops enemies that have died.
        spawnedEnemies.RemoveAll(go => go == null);

        if (spawnTimer <= 0)
        {
            // spawn enemies
           
            if (enemiesToSpawn.Count > 0)
            {
                GameObject enemyToSpawn = Instantiate(enemiesToSpawn[0], spawnLocation[spawnIndex].position, Quaternion.identity); //spawn first enemy in our list
                
                Debug.Log("SpawnWorked");
                enemiesToSpawn.RemoveAt(0);
                spawnedEnemies.Add(enemyToSpawn);
                spawnTimer = spawnInterval;
                // Spawn points are used round-robin: with 3 points the index runs 0, 1, 2, 0.
                if(spawnIndex + 1 <= spawnLocation.Length - 1)
                {
                   spawnIndex += 1;
                }
                else
                {
                    spawnIndex = 0;
                }
            }
            else
            {
                waveTimer = 0;
            }
        }
        else
        {
            spawnTimer -= Time.fixedDeltaTime;
            // keep waveTimer in step with spawnTimer
            waveTimer -= Time.fixedDeltaTime;
        }

        // Wave 0 has a budget of 0 and spawns nothing, so it ends on the first physics step and
        // wave 1 starts with a budget of 10.
        if (waveTimer <= 0 && spawnedEnemies.Count <= 0)
        {
            // start next wave
            currWave += 1;
            GenerateWave();
        }

    }

    public void GenerateWave()
    {
        waveValue = currWave * 10;
        GenerateEnemies();
        // A duration of 10 with 4 enemies gives 2.5. An empty wave has no interval.
        if (enemiesToSpawn.Count > 0)
            spawnInterval = (float)waveDuration / enemiesToSpawn.Count; //calculate the interval between enemies by duration/
        waveTimer = waveDuration;
    }

    public void GenerateEnemies()
    {
        //create a list of enemies for current wave
        List<GameObject> generatedEnemies = new List<GameObject>();
        // With a budget of 0, or less than every enemy costs, the loop exits.
        while(waveValue > 0 || generatedEnemies.Count < 50)
        {

            // Integer Random.Range excludes the upper bound, so any entry can be drawn; enemies
            // must not be empty.
            int randEnemyID = Random.Range(0, enemies.Count);
            int randEnemyCost = enemies[randEnemyID].cost;

            // Example: a budget of 10 with costs 3 and 4 keeps drawing until the remainder is
            // below both, e.g. 4, 3, 3 leaves 0.
            if(waveValue - randEnemyCost >= 0)
            {
                generatedEnemies.Add(enemies[randEnemyID].enemyPrefab);
                waveValue -= randEnemyCost;
            }
            else if(waveValue <= 0 || enemies.TrueForAll(e => e.cost > waveValue))
            {
                break;
            }

        }
        enemiesToSpawn.Clear();
        enemiesToSpawn = generatedEnemies;
    }

    private void Update() 
    {
        // The win object is shown once wave 6 is reached.
        if (currWave > 5)
        {
            youwon.active = true;
        }

        currentwave.text = "Current Wave:" + currWave.ToString();
    }
}

[System.Serializable]
public class Enemy{
    /// <summary>
    /// Prefab to spawn and its cost against the wave budget.
    /// </summary>
    public GameObject enemyPrefab;
    public int cost;

    
}
