/*
 * Times a survival run while any Player-tagged object exists. Once none remain, it ranks that time
 * against three best times kept in PlayerPrefs and shows the end panel. Start reads the saved
 * times, and each frame Update rechecks the players, advances the timer and redraws every slot as
 * minutes:seconds:milliseconds. The public button methods reset the stored times, reload the
 * active scene, or pass quitting to the GameMaster object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SurvivalHighScores : MonoBehaviour {

    public GameObject timer;
    public float survTimer;

    public Text TopTimeText;

    public Text top0;
    public Text top1;
    public Text top2;
    public Text endText;

    public GameObject panel;
    public GameObject[] players;

    float TopTime0;
    float TopTime1;
    float TopTime2;

    public bool saveHighScores = false;
    bool scoresSavedAlready;

    DataTransfer dt;

    void Start()
    {
        timer = GameObject.FindGameObjectWithTag("Timer");
        CheckPlayers();
        // GetFloat returns 0 for a missing key, so an empty slot reads 0 and Update shows dashes
        // for it.
        TopTime0 = PlayerPrefs.GetFloat("TopTime0Save");
        TopTime1 = PlayerPrefs.GetFloat("TopTime1Save");
        TopTime2 = PlayerPrefs.GetFloat("TopTime2Save");
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
    }

    void Update()
    {
        CheckPlayers();

        //Start counting the survival time as soon as a player character has been spawned in
        if(players.Length != 0)
        {
            // Uses Time.deltaTime, so the recorded time follows the game's time scale.
            survTimer += Time.deltaTime;
        }

        //When the player dies, save the scores and enable end screen
        if(players.Length == 0 && scoresSavedAlready == false)
        {
            // Runs on the first frame with no Player-tagged objects; scoresSavedAlready, set in
            // SaveHighScores, stops it from running again.
            GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;
            SaveHighScores();
            panel.SetActive(true);
        }

        //Time formatting for top time record 0, 1 and 2
        if(TopTime0 > 0)
        {
            // For example, 75.25 seconds gives mil 250, min 1 and sec 15, shown as 1:15:250.
            int mil0 = Mathf.FloorToInt(TopTime0 * 1000 % 1000);
            int min = Mathf.FloorToInt(TopTime0 / 60);
            int sec = Mathf.FloorToInt(TopTime0 - min * 60);
            top0.text = string.Format ("{0:0}:{1:00}:{2:000}", min, sec, mil0);
        }
        else
        {
            top0.text = "--:--:--";
        }

        if(TopTime1 > 0)
        {
            int mil1 = Mathf.FloorToInt(TopTime1 * 1000 % 1000);
            int min = Mathf.FloorToInt(TopTime1 / 60);
            int sec = Mathf.FloorToInt(TopTime1 - min * 60);
            top1.text = string.Format ("{0:0}:{1:00}:{2:000}", min, sec, mil1);
        }
        else
        {
            top1.text = "--:--:--";
        }

        if(TopTime2 > 0)
        {
            int mil2 = Mathf.FloorToInt(TopTime2 * 1000 % 1000);
            int min = Mathf.FloorToInt(TopTime2 / 60);
            int sec = Mathf.FloorToInt(TopTime2 - min * 60);
            top2.text = string.Format ("{0:0}:{1:00}:{2:000}", min, sec, mil2);
        }
        else
        {
            top2.text = "--:--:--";
        }
    }

    //Save highscores and display end screen
    void SaveHighScores()
    {
        // Ranks the run by shifting lower slots down: with saved times 90, 60 and 30, a run of 70
        // takes the second slot, 60 moves to third and 30 is dropped. A run exactly equal to a
        // stored time matches no branch and leaves the slots unchanged.
        if(survTimer > TopTime0)
        {
            endText.text = "New best highscore!";
            //Save
            TopTime2 = TopTime1;
            PlayerPrefs.SetFloat("TopTime2Save", TopTime2);
            //Save
            TopTime1 = TopTime0;
            PlayerPrefs.SetFloat("TopTime1Save", TopTime1);
            //Save
            TopTime0 = survTimer;
            PlayerPrefs.SetFloat("TopTime0Save", TopTime0);
        }
        else if(survTimer > TopTime1 && survTimer < TopTime0)
        {
            endText.text = "New 2nd best score!";
            //Save
            TopTime2 = TopTime1;
            PlayerPrefs.SetFloat("TopTime2Save", TopTime2);
            //Save
            TopTime1 = survTimer;
            PlayerPrefs.SetFloat("TopTime1Save", TopTime1);
        }
        else if(survTimer > TopTime2 && survTimer < TopTime1)
        {
            endText.text = "New 3rd best score!";
            //Save
            TopTime2 = survTimer;
            PlayerPrefs.SetFloat("TopTime2Save", TopTime2);
        }
        else if(survTimer < TopTime2)
        {
            endText.text = "You didn't get a record.";
        }
        scoresSavedAlready = true;
    }

    //Reset highscore records if wanted
    public void ResetScores()
    {
        // Zeroes all three slots in memory and in PlayerPrefs, so Update shows dashes for them
        // from the next frame.
        TopTime2 = 0;
        PlayerPrefs.SetFloat("TopTime2Save", TopTime2);
        TopTime1 = 0;
        PlayerPrefs.SetFloat("TopTime1Save", TopTime1);
        TopTime0 = 0;
        PlayerPrefs.SetFloat("TopTime0Save", TopTime0);
        endText.text = "Highscores reset!";
    }

    //Retry survival mode
    public void RetryButton()
    {
        ExtensionMethods.stopOnDestroyedScripts(); //Stop certain scripts to avoid bugs
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);  //Reload current scene
    }

    //Go back to the main menu
    public void QuitButton()
    {
        // Needs an object tagged GameMaster in the scene.
        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().quitScene();
    }

    void CheckPlayers()
    {
        // Re-queried every frame so the end of the run is detected as soon as the Player-tagged
        // objects are gone.
        players = GameObject.FindGameObjectsWithTag("Player");
    }
}
