using UnityEngine;

/// <summary>
/// Spawns enemies on a timer while no "Player" or "TimeStop" collider is inside its trigger. After
/// currentSpawnLimit spawns it switches on activateAfterSpawningDone and disables itself. Each
/// disable makes the next enable a bigger, faster wave.
/// </summary>
public class SurvivalSpawner : MonoBehaviour
{
    [HeaderAttribute("Prefab Settings")]
    [Tooltip("Put here the prefab of the enemy you want this spawner to spawn.")]
    public GameObject enemyGameObject;
    public GameObject spawnOneEnemyPrefab;

    //the transform. Position where the enemy is being spawned
    [Tooltip("The location of the spawner. Where the enemies will be spawned.")]
    public Transform spawnPoint;

    [HeaderAttribute("Value Settings")]


    //The spawn time interval at the beginning
    [Tooltip("The spawn interval at the beginning of the game.")]
    [Range(1f, 180f)]
    public float maxSpawnInterval;

    [Tooltip("Minimum possible spawn interval.")]
    [Range(1f, 180f)]
    public float minSpawnInterval;

    //Taking this from max spawn interval seconds
    [Tooltip("How much to take off from the spawn interval at the end of the 'wave'")]
    public float spawnIntervalReduction;

    [Tooltip("Multiplier for the spawns.")]
    public int spawnMultiplier;

    //First wave spawn amount
    [Tooltip("How many enemies you want to spawn on first wave. Will be multiplied in later waves.")]
    public int baseSpawnAmount;

    //Things to activate after all the enemies are beaten. Use for example to open a door.
    public GameObject[] activateAfterSpawningDone;

    [HideInInspector]
    public int spawnedEnemyId = 0;

    [Tooltip("The amount of spawns from this spawner. 0 is infinite spawns.")]
    public int currentSpawnLimit;

    [Tooltip("This will be set at start")]
    //float that is the amount of time between spawns
    public float spawnInterval;

    //Time to spawn at
    private float nextSpawnTime;

    //boolean for checking if there is set to be infinite spawns
    private bool infiniteSpawns = false;

    //A bool for animations
    [HideInInspector]
    public bool spawnAnimation = true;

    private CircleCollider2D playerChecker;

    //bool for checking if the spawner is active/in range of the player
    private bool active = true;

    private void Start()
    {
        playerChecker = gameObject.GetComponentInChildren<CircleCollider2D>();

        // A base amount of 0 means endless spawning; the limit is then 0, but the completion check
        // below never fires because infiniteSpawns is true.
        if (baseSpawnAmount == 0)
        {
            infiniteSpawns = true;
        }
        spawnInterval = maxSpawnInterval;
    }
    private void OnEnable()
    {
        nextSpawnTime = Time.time + spawnInterval;
        // Recomputed on every enable, so the multiplier raised in OnDisable grows each new wave.
        // With base 3 and multiplier 1 the first wave is 3 spawns; after one disable the
        // multiplier is 2 and the wave is 6.
        currentSpawnLimit = baseSpawnAmount * spawnMultiplier;
    }

    private void FixedUpdate()
    {
        //if spawns are infinite.
        if (active == true && Time.time > nextSpawnTime && infiniteSpawns == true)
        {
            if(spawnAnimation == true)
            {
                // Set before Instantiate so the spawned copy already carries this enemy prefab.
                spawnOneEnemyPrefab.GetComponent<OneEnemySpawner>().enemyPrefab = enemyGameObject;
                GameObject enemyToSpawn = Instantiate(spawnOneEnemyPrefab, spawnPoint.position, Quaternion.identity);
                // The spawner's id is handed on so the spawned enemy can be matched to a door.
                enemyToSpawn.GetComponent<OneEnemySpawner>().spawnedEnemyId = spawnedEnemyId;
            }
            else
            {
                GameObject enemyToSpawn = Instantiate(enemyGameObject, spawnPoint.position, Quaternion.identity);

                enemyToSpawn.GetComponent<OnDestroyedScript>().doorId = spawnedEnemyId;
            }

            // The next spawn is timed from this spawn, not from the previous target time.
            nextSpawnTime = Time.time + spawnInterval;
        }
        // if spawn limit has been set
        else if (active == true && Time.time > nextSpawnTime && infiniteSpawns == false && currentSpawnLimit > 0)
        {
            if (spawnAnimation == true)
            {
                spawnOneEnemyPrefab.GetComponent<OneEnemySpawner>().enemyPrefab = enemyGameObject;
                GameObject enemyToSpawn = Instantiate(spawnOneEnemyPrefab, spawnPoint.position, Quaternion.identity);
                enemyToSpawn.GetComponent<OneEnemySpawner>().spawnedEnemyId = spawnedEnemyId;
            }
            else
            {
                GameObject enemyToSpawn = Instantiate(enemyGameObject, spawnPoint.position, Quaternion.identity);

                enemyToSpawn.GetComponent<OnDestroyedScript>().doorId = spawnedEnemyId;
            }

            nextSpawnTime = Time.time + spawnInterval;
            // When this reaches 0, the completion check below runs in the same step. The objects
            // are activated and the spawner disabled as soon as the last enemy is spawned, not
            // when it is beaten. It also waits while active is false.
            currentSpawnLimit -= 1;
        }

        // Active things to do after all the waves are done. For example open door/play cutscene
        if (active == true && currentSpawnLimit <= 0 && infiniteSpawns == false && activateAfterSpawningDone != null)
        {
            //loop to activate all gameobjects
            foreach (GameObject go in activateAfterSpawningDone)
            {
                // Every element must be assigned; an empty array just disables the spawner.
                go.SetActive(true);
            }
            //disable the spawner after spawning
            this.gameObject.SetActive(false);
        }
        else if (active == true && currentSpawnLimit <= 0 && infiniteSpawns == false && activateAfterSpawningDone == null)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Either tag pauses spawning while it stays inside the trigger. Leaving with either tag
    /// resumes it, even if the other is still inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "TimeStop")
        {
            active = false;
        }
        if(col.tag == "Player")
        {
            active = false;
        }
    }

    //Activates after leaving the spawning area
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            active = true;
        }
        if (col.tag == "Player")
        {
            active = true;
        }
    }
    //Method for changing the spawnIntervalTime
    private void changeSpawnTimer()
    {
        // Shortens the interval and clamps it at the minimum. With 10, reduction 4 and minimum 3:
        // 10 → 6 → 3 (2 clamped) → stays 3.
        if (spawnInterval > minSpawnInterval)
        {
            spawnInterval -= spawnIntervalReduction;
            if(spawnInterval < minSpawnInterval)
            {
                spawnInterval = minSpawnInterval;
            }
        }
        else
        {
            return;
        }
    }

    //function to do stuff on disable
    private void OnDisable()
    {
        // Also runs when the spawner disables itself after a wave, so every finished wave shortens
        // the interval and adds one to the multiplier.
        changeSpawnTimer();
        spawnMultiplier += 1;
    }

}
