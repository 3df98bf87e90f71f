/*
 * Runs a wave-based gauntlet. A countdown advances phase; phases 1 to 5 then announce a kill
 * target, wait, and set up the spawners, and phase 6 spawns the boss. Two flags steer FixedUpdate:
 * wait means counting down to the next phase, and playGauntlet means FixedUpdate still has setup
 * work. Other objects report back through targetDestroyed, takeHit and GameOver: meeting the
 * target clears enemies, stops the spawners and re-arms the countdown, while GameOver ends the run
 * once every player counted at Start is lost. Phase 7 shows the result and freezes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GauntletMain : MonoBehaviour
{
    public int phase;
    public Text phaseText;

    /// <summary>
    /// Shared countdown, losing 0.1 per physics step: first the wait before phase advances, then
    /// the wait between a phase's announcement and its spawns.
    /// </summary>
    private float cooldown2;
    public GameObject[] gauntletSpawners;

    public int targets;
    private int takenHits;

    bool playGauntlet = true;
    bool wait = true;
    /// <summary>
    /// Announcement delay for each phase; the default 20 is about 200 physics steps.
    /// </summary>
    public float cooldown = 20f;
    public Transform bossSpawnPoint;
    public GameObject bossPrefab;
    public Graphic blackScreen;

    bool isGameOver;

    public string goScene;

    public GameObject player1, player2;

    private GameObject[] players;
    private int playerCount;
    // Start is called before the first frame update
    void Start()
    {
        // About 150 physics steps pass before phase 1; the phase 0 message appears once fewer than
        // 10 units remain.
        cooldown2 = 15f;
        // timeScale is global and survives scene loads, and phase 7 leaves it at 0, so it is
        // restored here.
        Time.timeScale = 1;
        
        players = ExtensionMethods.findPlayers();

        // playerCount is the number of players that must be lost before GameOver ends the run.
        foreach (GameObject g in players)
        {
            playerCount++;
        }
    }

    void Update()
    {
        // Keys are polled in Update, which still runs at timeScale 0 while FixedUpdate does not.
        if (isGameOver)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Time.timeScale = 1;
                SceneManager.LoadScene(goScene);
            }
            if (Input.GetKey(KeyCode.R))
            {
                Time.timeScale = 1;
                // R always reloads this fixed scene name, while Esc goes to goScene.
                SceneManager.LoadScene("Talbezo_Scene");
            }
        }
    }

    void FixedUpdate()
    {
        if (playGauntlet)
        {
            if (wait)
            {
                if (phase == 0 && cooldown2 < 10f)
                {
                    phaseText.text = "Gauntlet broken\nDont use!";
                }

                cooldown2 -= 0.1f;
                if (cooldown2 < 0)
                {
                    // Fades the black overlay out over 2 seconds, ignoring timeScale.
                    blackScreen.CrossFadeAlpha(0, 2f, true);
                    // This is the only place phase advances; cooldown2 is then re-armed for the
                    // new phase's announcement.
                    phase += 1;
                    cooldown2 = cooldown;
                    wait = false;
                }
            }
            else
            {
                // Each phase block rewrites its text and targets on every step of the
                // announcement. When cooldown2 drops below 0, it starts the spawns and clears
                // playGauntlet, and FixedUpdate then idles until targetDestroyed sets the flag
                // again.
                if (phase == 1)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 1\n\nDestroy 10 enemies!";
                    targets = 10;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        foreach (GameObject g in gauntletSpawners)
                        {
                            // setUp takes an enemy prefab index and a spawn interval: here enemy 0
                            // every 10 units, or about 100 physics steps.
                            g.GetComponent<GauntletSpawner>().setUp(0, 10f);
                        }
                        playGauntlet = false;
                    }
                }
                if (phase == 2)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 2\n\nDestroy 20 enemies!";
                    targets = 20;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        foreach (GameObject g in gauntletSpawners)
                        {
                            g.GetComponent<GauntletSpawner>().setUp(0, 7f);

                        }
                        playGauntlet = false;
                    }
                }
                if (phase == 3)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 3\n\nDestroy 10 enemies!";
                    targets = 10;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        foreach (GameObject g in gauntletSpawners)
                        {
                            // Spawners with ids 0 and 2 spawn enemy 0 every 12 units and ids 1 and
                            // 3 spawn enemy 1 every 20; a spawner with any other id gets no setup
                            // and stays inactive.
                            if (g.GetComponent<GauntletSpawner>().id == 0)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(0, 12f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 1)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(1, 20f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 2)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(0, 12f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 3)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(1, 20f);
                            }
                        }
                        playGauntlet = false;
                    }
                }
                if (phase == 4)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 4\n\nDestroy 15 enemies!";
                    targets = 15;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        foreach (GameObject g in gauntletSpawners)
                        {
                            g.GetComponent<GauntletSpawner>().setUp(2, 8f);
                        }
                        playGauntlet = false;
                    }
                }
                if (phase == 5)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 5\n\nDestroy 20 enemies!";
                    targets = 15;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        foreach (GameObject g in gauntletSpawners)
                        {
                            if (g.GetComponent<GauntletSpawner>().id == 0)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(0, 7f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 1)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(1, 20f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 2)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(0, 8f);
                            }
                            if (g.GetComponent<GauntletSpawner>().id == 3)
                            {
                                g.GetComponent<GauntletSpawner>().setUp(2, 10f);
                            }
                        }
                        playGauntlet = false;
                    }
                }
                if (phase == 6)
                {
                    cooldown2 -= 0.1f;
                    phaseText.text = "Phase 6\n\nDestroy boss!";
                    // With a target of 1, a single targetDestroyed call clears the boss phase.
                    targets = 1;
                    if (cooldown2 < 0)
                    {
                        phaseText.text = string.Empty;
                        Instantiate(bossPrefab, bossSpawnPoint.position, Quaternion.identity);
                        playGauntlet = false;
                    }
                }
                // Phase 7 has no countdown wait of its own: it shows the result at once, including
                // takenHits when it is nonzero.
                if (phase == 7)
                {
                    if (takenHits == 0)
                    {
                        phaseText.text = "Hacking success!\n\nPress Esc to disconnect\nor R to retry";
                    }
                    else
                    {
                        phaseText.text = "Hacking success!\n\nBut you took " + takenHits + " hits lol\n\nPress Esc to disconnect\nor R to retry";
                    }
                    // The fade ignores timeScale, which is frozen below.
                    blackScreen.CrossFadeAlpha(1, 3f, true);
                    playGauntlet = false;
                    isGameOver = true;
                    // Freezing time stops FixedUpdate; only Update's key checks keep running.
                    Time.timeScale = 0;
                }
            }
        }
    }
    /// <summary>
    /// Destroys every active object tagged Enemy, EnemyBullet or SuicideBomber.
    /// </summary>
    void destroyAll()
    {
        GameObject[] g;
        g = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject e in g)
        {
            Destroy(e);
        }
        g = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject e in g)
        {
            Destroy(e);
        }
        g = GameObject.FindGameObjectsWithTag("SuicideBomber");
        foreach (GameObject e in g)
        {
            Destroy(e);
        }
    }

    /// <summary>
    /// Ignored after the run ends. Each call lowers targets; e.g. in phase 1, the tenth call
    /// reaches 0 and clears the field. The call stops all spawners and sets cooldown2 to 5, about
    /// 50 steps, before wait advances phase.
    /// </summary>
    public void targetDestroyed()
    {
        if (!isGameOver)
        {
            targets -= 1;
            if (targets <= 0)
            {
                destroyAll();
                foreach (GameObject g in gauntletSpawners)
                {
                    g.GetComponent<GauntletSpawner>().activate(false);
                }
                cooldown2 = 5f;
                wait = true;
                playGauntlet = true;
            }
        }
    }

    /// <summary>
    /// Only counted here; the count is shown in the phase 7 text.
    /// </summary>
    public void takeHit()
    {
        takenHits += 1;
    }

    /// <summary>
    /// Called once per lost player; with two players counted at Start, the second call ends the
    /// run. On this path time is not frozen, so the fade runs on scaled time over 3 seconds.
    /// </summary>
    public void GameOver()
    {
        playerCount -= 1;
        if (playerCount <= 0)
        {
            phaseText.text = "Hacking failed!\n\nPress Esc to disconnect\nor R to retry";

            isGameOver = true;
            playGauntlet = false;
            destroyAll();
            foreach (GameObject g in gauntletSpawners)
            {
                g.GetComponent<GauntletSpawner>().activate(false);
            }
            blackScreen.CrossFadeAlpha(1, 3f, false);
        }
    }
}
