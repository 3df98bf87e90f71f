using System.Collections;
using UnityEngine;

// The random spawner for the survival mode.
public class RandomSpawnerTest : MonoBehaviour
{
    [Header("The values you can and should change")]
    public GameObject[] enemiesList;
    public Transform[] spawnersList;

    [Tooltip("How long it takes for the spawn amount to increase. For an example, set this to 60 if you want it to increase every 60 seconds.")]
    public int spawnIncreaseAmountTimer;

    [Tooltip("How long it takes for the spawn timer to decrease. For an example, set this to 60 if you want it to decrease the spawn timer every 60 seconds.")]
    public int spawnIntervalDecrease;

    [Tooltip("Default enemy spawn amount at the beginning of the survival mode.")]
    public int enemySpawnAmount;

    [Tooltip("Default spawn time amount at the beginning of the survival mode.")]
    public float spawnInterval;

    [Tooltip("Used to check for some 'wave' stuff, so the spawn timers and multipliers can be changed correctly.")]
    public float currentMultiplier;
    public float currentInterval;

    public GameObject spawnAnim;

    [Header("Don't worry about these values. These are just for debugging.")]
    public float spawnAmountIncreaseTimer;
    public float spawnIntervalDecreaseTimer;
    /// <summary>
    /// Starts at its inspector value; at 0 the first wave spawns on the first frame a player
    /// exists.
    /// </summary>
    public float spawnTimer;
    public float gameTimer;
    public float spawnerDistance;

    public Vector3 spawnerPosition;

    GameObject[] Players;
    bool GameStarted;

    public void Start()
    {
        CheckPlayers();

        //Start the timers with the desired values
        spawnAmountIncreaseTimer = spawnIncreaseAmountTimer;
        spawnIntervalDecreaseTimer = spawnIntervalDecrease;
    }

    public void Update()
    {
        CheckPlayers();

        // This part is to check if either player is 1 or player 2 exists.
        if(Players.Length != 0)
        {
            GameStarted = true;
        }
        else if(Players.Length == 0)
        {
            GameStarted = false;
        }

        // Now if the game is running, then timers start counting their shit.
        if (GameStarted && Players.Length != 0)
        {
            gameTimer += Time.deltaTime;
            spawnTimer -= Time.deltaTime;
            spawnAmountIncreaseTimer -= Time.deltaTime;
            spawnIntervalDecreaseTimer -= Time.deltaTime;

            // Spawn enemies as timer reaches 0.
            if (spawnTimer <= 0)
            {
                SpawnEnemy();
            }

        }

        //Increase enemy spawn amount and reduce the spawn timer
        if(spawnAmountIncreaseTimer <= 0)
        {
            enemySpawnAmount ++;
            spawnAmountIncreaseTimer = spawnIncreaseAmountTimer;
        }

        // Drops the interval by one per period while it is above 2, for example 5, 4, 3, 2, then
        // stops. currentInterval counts these drops.
        if(spawnIntervalDecreaseTimer <= 0 && spawnInterval > 2)
        {
            spawnInterval --;
            currentInterval ++;
            spawnIntervalDecreaseTimer = spawnIntervalDecrease;
        }
    }

    public void SpawnEnemy()
    {
        // Spawn the enemies a certain amount of times.
        for (int i = 0; i < enemySpawnAmount; i++)
        {
            //Get a random enemy from the enemies list
            GameObject randomEnemy = enemiesList[Random.Range (0, enemiesList.Length)];

            //Pick a spawner that is further than 10 units away from the player
            chooseSpawner ();

            // Spawn the spawnAnim prefab and give it the enemy it should spawn.
            GameObject theSpawn = Instantiate(spawnAnim, spawnerPosition, Quaternion.identity);
            theSpawn.GetComponent<OneEnemySpawner>().enemyPrefab = randomEnemy;
            StartCoroutine(wait());

            // Resetting the distance makes chooseSpawner draw a new spawner for the next enemy
            // instead of reusing the last position.
            spawnerDistance = 0;
		}

		//Start the timer for enemy spawn after spawning all the enemies.
        spawnTimer = spawnInterval;
    }

    //The wait timer for enemy spawning
    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
    }

    // This is to chose a random spawn point from the spawn list
    //Also checks if the distance between the player and spawner location
    //Is more than 10, so that spawners that are located close to the player won't spawn.

    //This only checks the first player found and its distance from the spawners.
    Vector3 chooseSpawner ()
    {
        // Redraws until a spawner is at least 10 units from Players[0]. spawnersList must contain
        // one that far away for this loop to end.
        while(spawnerDistance < 10)
        {
            spawnerPosition = spawnersList[Random.Range(0, spawnersList.Length)].position;
            spawnerDistance = Vector3.Distance(Players[0].transform.position, spawnerPosition);
        }
        return spawnerPosition;
    }

    void CheckPlayers()
    {
        Players = GameObject.FindGameObjectsWithTag("Player");
    }
}
