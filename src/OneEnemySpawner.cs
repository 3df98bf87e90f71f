/*
 * Waits spawnCooldown, spawns one enemy here carrying spawnedEnemyId as its door id, and removes
 * itself after one second.
 */
using UnityEngine;

public class OneEnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float spawnCooldown;
    float spawnCooldown2;
    public int spawnedEnemyId;

    bool spawned;

    // Use this for initialization
    void Start()
    {
        spawnCooldown2 = Time.time + spawnCooldown;
        // A spawnCooldown of one second or more means no enemy is spawned.
        Destroy(this.gameObject, 1f);

    }

    void FixedUpdate()
    {
        if(Time.time > spawnCooldown2 && !spawned)
        {
            Instantiate(enemyPrefab, transform.position, Quaternion.identity).GetComponent<OnDestroyedScript>().doorId = spawnedEnemyId;
            spawned = true;

        }
    }
}
