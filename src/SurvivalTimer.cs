/*
 * Counts elapsed time while timerIsOn is set and at least one object tagged Player exists,
 * refreshing that list by tag every frame. Each frame it writes minutes:seconds:milliseconds to
 * timerText; 75.25 seconds reads '1:15:250'.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalTimer : MonoBehaviour
{
    public Text timerText;
    public float timer;

    [HideInInspector]
    public bool timerIsOn = false;

    [HideInInspector]
    public GameObject[] players;

    private void Start()
    {
        CheckPlayers();
        GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera = null;
    }
    
    
    void Update()
    {
        CheckPlayers();
        if (timerIsOn == true && players.Length != 0)
        {
            timer += Time.deltaTime;
        }
        int miliseconds = Mathf.FloorToInt((timer * 1000) % 1000);
        int minutes = Mathf.FloorToInt(timer / 60);
        int seconds = Mathf.FloorToInt(timer - minutes * 60);
        
        timerText.text = string.Format("{0:0}:{1:00}:{2:000}", minutes, seconds, miliseconds);
    }

    private void CheckPlayers()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
    }
}
