/*
 * Spawns enemyPrefab at spawnPoint each time the cooldown passes, either directly or through a
 * spawn-animation prefab that creates the enemy itself, and gives each enemy spawnedEnemyId as its
 * door id. A limit of 0 spawns forever; a positive limit counts down and, once spent, switches on
 * the activateAfterSpawningDone objects. A TimeStop trigger pauses spawning, but the cooldown is
 * measured on Time.time, so a spawn that came due during the pause happens on the first step after
 * it.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public GameObject spawnOneEnemyPrefab;
    public Transform spawnPoint;
    public float spawnCooldown;
    public bool spawnFirstInstantly;
    float spawnCooldown2;

    public int spawnedEnemyId;
    [Tooltip("0 = limitless spawning")]
    public int maxSpawnLimit;
    bool noLimit;

    public GameObject[] activateAfterSpawningDone;

    public bool spawnAnimation = true;

    bool active = true;

    // Use this for initialization
    void Start()
    {
        // Left at 0, the first check passes on the first step.
        if (!spawnFirstInstantly)
        {
            spawnCooldown2 = Time.time + spawnCooldown;

        }
        if (maxSpawnLimit == 0)
        {
            noLimit = true;
        }
    }

    // cooldown based on time from start
    void FixedUpdate()
    {
        if (active)
        {
            if (Time.time > spawnCooldown2)
            {
                if (noLimit)
                {
                    if (spawnAnimation)
                    {
                        // The prefab's component is set before Instantiate so the copy carries
                        // this enemyPrefab.
                        spawnOneEnemyPrefab.GetComponent<OneEnemySpawner>().enemyPrefab = enemyPrefab;
                        Instantiate(spawnOneEnemyPrefab, spawnPoint.position, Quaternion.identity).GetComponent<OneEnemySpawner>().spawnedEnemyId = spawnedEnemyId;
                    }
                    else
                    {
                        // The enemy prefab needs an OnDestroyedScript, or GetComponent returns
                        // null here.
                        Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity).GetComponent<OnDestroyedScript>().doorId = spawnedEnemyId;
                        
                    }
                    spawnCooldown2 = Time.time + spawnCooldown;
                }

                else if (maxSpawnLimit > 0)
                {
                    if (spawnAnimation)
                    {

                        spawnOneEnemyPrefab.GetComponent<OneEnemySpawner>().enemyPrefab = enemyPrefab;
                        Instantiate(spawnOneEnemyPrefab, spawnPoint.position, Quaternion.identity).GetComponent<OneEnemySpawner>().spawnedEnemyId = spawnedEnemyId;
                    }
                    else
                    {
                        Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity).GetComponent<OnDestroyedScript>().doorId = spawnedEnemyId;

                    }
                    spawnCooldown2 = Time.time + spawnCooldown;
                    maxSpawnLimit--;
                }

            }

            // This runs every step after the limit is spent, so the objects are re-enabled each
            // time; a negative limit never spawns and activates at once.
            if (maxSpawnLimit <= 0)
            {
                if(!noLimit && activateAfterSpawningDone != null)
                {
                    foreach (GameObject i in activateAfterSpawningDone)
                    {
                        i.SetActive(true);
                    }
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            active = false;
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            active = true;
        }

    }
}
