/*
 * Runs one level: it picks one or two players, plays a pixelate fade-in, then enables the players
 * and counts the "Node" objects. It also counts down an optional time limit that kills every
 * player when it runs out. Deaths and node kills arrive through playerDestroyed and nodeDestroyed,
 * which show the lose or win text. Escape, Start or quitScene, or R or Back after a loss, start a
 * reverse fade. When that fade ends, the scene reloads, or the hub scene from ChangeSceneHub loads
 * with the menu scene added on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMaster : MonoBehaviour
{
    #region bgm
    public int whichBgm;
    public bool playBgm = true;
    #endregion
    
    public int playerCountAtStart;
    /// <summary>
    /// Players still alive. playerDestroyed lowers it, the timer reads it, and Activator reads it
    /// on each trigger entry.
    /// </summary>
    public int playerCount;
    GameObject[] players;
    GameObject[] nodes;
    /// <summary>
    /// Raised for each node found by findNodes and lowered by nodeDestroyed; the level is won when
    /// it reaches zero.
    /// </summary>
    public int nodeCount;

    #region Start Effect Variables
    //For now, to make it easier, the start effect is used when exitting
    public Text phaseText;
    public Graphic blackScreen;

    public Pixelate pixelate;
    public bool startEffect = false;
    /// <summary>
    /// Current pixel size. The start effect steps it down from 20 to 1, and the exit effect steps
    /// it back up to 20.
    /// </summary>
    public int pixelCount = 20;
    public float startSpeed;
    float startTime2;

    public GameObject player1;
    public GameObject player2;
    bool endLevel;
    bool gameOver;
    bool player2Check;
    bool winGame;
    
    public bool testWith2Players;
    #endregion

    #region timer variables
    public bool hasTimeLimit;
    public Text timerText;
    public float timeLimit;
    float timer;
    public Camera mainCamera;
    public Canvas uiCanvas;
    #endregion

    DataTransfer dt;

    /// <summary>
    /// Last quit-related input; when the exit effect ends it decides between reloading (R) and
    /// returning to the hub (Escape).
    /// </summary>
    KeyCode lastpressed;

    // Start is called before the first frame update
    void Start()
    {
        //might be dangerous if there's no data transfer
        // It is found for the two-player test too, as the way back to the hub comes from it.
        if((GameObject.FindGameObjectWithTag("Data Transfer") != null))
        {
            dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
            // Without a Data Transfer object, player2Check stays false, so one player is used
            // unless testWith2Players is set.
            player2Check = dt.GetPlayer2Connected();
        }

        //debug for testing 2 players
        if (testWith2Players)
        {
            playerCount = 2;
            playerCountAtStart = 2;
        }
        else
        {
            if (player2Check)
            {
                playerCount = 2;
                playerCountAtStart = 2;
            }
            else
            {
                playerCount = 1;
                playerCountAtStart = 1;
            }
        }

        if (startEffect)
        {
            // The start effect begins fully pixelated at 20. findNodes is deferred until the
            // effect ends and the players are enabled.
            pixelate.pixelSizeX = 20;
            startTime2 = Time.time + startSpeed;
        }
        else
        {
            findNodes();
        }

        if(hasTimeLimit)
        {
            // For the first three seconds the timer text shows "INTRUDER ALERT!!" instead of the
            // countdown.
            timer = Time.time + 3;
        }
        
    }

    void FixedUpdate()
    {
        //for the in game start effect
        if (startEffect && Time.time > startTime2)
        {
            // One step per startSpeed seconds: going from 20 to 1 takes 19 steps, so a startSpeed
            // of 0.1 gives about 1.9 seconds.
            pixelCount--;
            pixelate.pixelSizeX= pixelCount;
            startTime2 = Time.time + startSpeed;

            if(pixelCount <= 1)
            {
                player1.SetActive(true);

                if(playerCount == 2)
                {
                    player2.SetActive(true);
                    // The camera looks up the players again only when the second player has just
                    // been enabled.
                    Camera.main.GetComponent<CameraScript>().findPlayers();
                }
                findNodes();
                if (playBgm)
                {
                    ExtensionMethods.playBgm(whichBgm);
                }
                else
                {
                    ExtensionMethods.stopBGM();
                }
                startEffect = false;
            }
        }

        //for the quit and restart routine
        if (endLevel && Time.time > startTime2)
        {
            pixelCount++;
            pixelate.pixelSizeX = pixelCount;
            startTime2 = Time.time + startSpeed;
            if (pixelCount >= 20)
            {
                if (lastpressed == KeyCode.R)
                {
                    ExtensionMethods.stopOnDestroyedScripts();
                    
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    // Resetting to A, which neither branch matches, keeps later steps from running
                    // the load again.
                    lastpressed = KeyCode.A;
                }

                if (lastpressed == KeyCode.Escape)
                {

                    ExtensionMethods.stopOnDestroyedScripts();
                    //integrating world maps, need a datatransfer component to retrieve previous scene
                    string returnHub = ChangeSceneHub();
                    lastpressed = KeyCode.A;
                    SceneManager.LoadScene(returnHub);
                    // The menu scene is loaded additively, on top of the hub loaded on the line
                    // before.
                    SceneManager.LoadScene("Computer_Menu_Scene", LoadSceneMode.Additive);
                }
            }

        }

        if (hasTimeLimit && !startEffect)
        {
            if(playerCount > 0)
            {
                if (Time.time < timer)
                {
                    timerText.text = "INTRUDER ALERT!!";
                }
                else if (timeLimit > 0.99f)
                {
                    //update timer every frame if the timer is not done
                    timeLimit -= Time.deltaTime;

                    // The countdown stops once timeLimit falls to 0.99 or below, where the display
                    // would read 0:00. Example: timeLimit 75.4 gives minutes 1 and seconds 15,
                    // shown as "1:15".
                    int minutes = Mathf.FloorToInt(timeLimit / 60F);
                    int seconds = Mathf.FloorToInt(timeLimit - minutes * 60);
                    timerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);

                }
                else
                {
                    // Time ran out: every player found is insta-killed, and hasTimeLimit is
                    // cleared so this branch runs once.
                    timerText.text = string.Empty;
                    mainCamera.GetComponent<CameraScript>().shakeCamera();
                    //toggle player to destroy himself
                    players = ExtensionMethods.findPlayers();
                    foreach (GameObject player in players)
                    {
                        player.GetComponent<PlayerScript>().instaKill();
                    }
                    hasTimeLimit = false;
                }
            }
            else
            {
                timerText.text = string.Empty;
            }

            
        }

        if (Input.GetKey(KeyCode.R) || Input.GetButton("Player 1 Back") || Input.GetButton("Player 2 Back"))
        {
            // Retry only works after a loss; otherwise R is not recorded, so it cannot turn a quit
            // into a reload.
            if (gameOver)
            {
                lastpressed = KeyCode.R;
                //quitting in game sets endLevel to true, set up triggers pixelization
                if (!endLevel)
                {
                    // Gives the canvas back the main camera, which playerDestroyed and
                    // nodeDestroyed set to null. The endLevel check keeps a held key from
                    // restarting the effect.
                    uiCanvas.worldCamera = mainCamera;
                    endLevel = true;
                    startTime2 = Time.time + startSpeed;
                }
            }
        }

        if (Input.GetKey(KeyCode.Escape) || Input.GetButton("Player 1 Start") || Input.GetButton("Player 2 Start"))
        {
            // Escape is recorded even while the exit effect runs, so pressing it after R turns a
            // pending retry into a return to the hub.
            lastpressed = KeyCode.Escape;
            if (!endLevel)
            {
                ExtensionMethods.fadeOutBgm();
                
                
                uiCanvas.worldCamera = mainCamera;
                endLevel = true;
                startTime2 = Time.time + startSpeed;
            }
        }

    }

    /// <summary>
    /// Same steps as the Escape input path, for callers outside this class.
    /// </summary>
    public void quitScene()
    {
        lastpressed = KeyCode.Escape;
        if (!endLevel)
        {
            ExtensionMethods.fadeOutBgm();
            uiCanvas.worldCamera = mainCamera;
            endLevel = true;
            startTime2 = Time.time + startSpeed;
        }
    }

    void findNodes()
    {

        // Adds the number of found objects to nodeCount without resetting it first.
        nodes = ExtensionMethods.findObjectsWithTag("Node");
        if(nodes != null)
        {
            foreach(GameObject node in nodes)
            {
                nodeCount++;
            }
        }
        
    }

    public void playerDestroyed()
    {
        playerCount--;
        if(playerCount <= 0)
        {
            // gameOver, which enables retry, is set only when phaseText is assigned.
            if(phaseText != null)
            {
                uiCanvas.worldCamera = null;
                phaseText.text = "Hacking failed!\n\nPress Esc or Start to disconnect" +
                    "\nPress R or Back to retry";
                blackScreen.CrossFadeAlpha(1, 3.0f, false);
                gameOver = true;
            }
            
        }
    }

    public void nodeDestroyed()
    {
        nodeCount--;
        if (nodeCount <= 0)
        {
            // winGame makes ChangeSceneHub treat the exit as a win.
            winGame = true;
            ExtensionMethods.endStage();

            uiCanvas.worldCamera = null;
            phaseText.text = "Hacking success!\n\nPress Esc or Start to disconnect";
            blackScreen.CrossFadeAlpha(1, 3.0f, false);
        }
    }

    /// <summary>
    /// Picks the scene to return to, using the dt found in Start. currentLevel is the index of the
    /// last mission name equal to the chosen one, or 0 if none match. A loss returns to the
    /// previous scene and marks the mission stopped. A win where currentLevel equals day goes to
    /// the next hub, so day 2 and index 2 give "Hub Day 3". Any other win returns to the previous
    /// scene.
    /// </summary>
    private string ChangeSceneHub()
    {
        //gotta use a data transfer component to get the values day and currentLevel from a DDOL, after assigning them depending X
        int day = dt.GetDay();
        int currentLevel = 0;

        string ChangeToScene = string.Empty;

        print("Mission name \"" + dt.GetMissionChosenName()+"\"");

        for (int i = 0; i < dt.GetMissionNameSize(); ++i)
        {
            print("Mission Names : " + dt.GetMissionName(i));
            if(dt.GetMissionChosenName() == dt.GetMissionName(i))
            {
                currentLevel = i;
            }
        }
        print(day);
        print(currentLevel);
        if (!winGame)
        {
            print("Lose");
            ChangeToScene = dt.GetPreviousSceneName();
            dt.SetStoppedMission(true);
        }
        else
        {
            dt.FinishedMission();
            //win on the last level of the day
            if (currentLevel == day)
            {
                print("Next day");
                day++;
                ChangeToScene = "Hub Day " + day.ToString();
            }
            else
            {
                print("win but repeated level");
                ChangeToScene = dt.GetPreviousSceneName();

            }
        }

        return ChangeToScene;
    }


}
