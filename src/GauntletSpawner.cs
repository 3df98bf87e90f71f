/*
 * Spawns one prefab from enemyPrefabs, chosen by enemyId, every spawnCooldown units while active,
 * one unit further along z than the spawner. setUp picks the enemy and interval and switches the
 * spawner on; activate turns it on or off.
 */
using UnityEngine;

public class GauntletSpawner : MonoBehaviour
{
    public GameObject[] enemyPrefabs;
    public float spawnCooldown;
    private float spawnCooldown2;

    public bool active;
    public int id;
    public int enemyId;

    private int prefabIndex;
    // Start is called before the first frame update
    void Start()
    {
        spawnCooldown2 = spawnCooldown;
    }

    void FixedUpdate()
    {
        if (active)
        {
            // The countdown loses 0.1 per physics step, so setUp(0, 10f) gives a spawn about every
            // 100 steps.
            spawnCooldown2 -= 0.1f;
            if (spawnCooldown2 < 0)
            {
                // Walks the array with a counter so only the prefab at index enemyId is spawned;
                // an enemyId outside the array spawns nothing. The counter is reset afterwards for
                // the next spawn.
                foreach (GameObject g in enemyPrefabs)
                {
                    if (prefabIndex == enemyId)
                    {
                        Instantiate(g, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1), Quaternion.identity);
                    }
                    prefabIndex += 1;
                }
                prefabIndex = 0;
                spawnCooldown2 = spawnCooldown;
            }
        }
    }

    public void activate(bool set)
    {
        if (set)
        {
            active = true;
        }
        else
        {
            active = false;
        }
    }

    public void setUp(int setEnemyId, float setSpawnCooldown)
    {
        enemyId = setEnemyId;
        spawnCooldown = setSpawnCooldown;
        // Resetting the countdown makes the first spawn come one full interval after setUp.
        spawnCooldown2 = spawnCooldown;
        active = true;
    }
}
