/*
 * On scene start, reports the scene name and a day number to the DataTransfer object and leaves
 * one random pet rock active; it also holds the flag that tells movement scripts to stop.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameLogics : MonoBehaviour
{
    private GameObject[] InstancesPetRocks;
    private DataTransfer dt;
    private int day;
    private bool stopPlayer;

    [Header("Door Animation")]
    public Animator doorAnimator;

    public GameObject FadingObject;

    void Start()
    {
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
        dt.SetPreviousSceneName(SceneManager.GetActiveScene().name);
        // The day is the ninth character of the scene name, so only one digit fits; a shorter name
        // or a non-digit character makes this throw.
        string dayText = SceneManager.GetActiveScene().name[8].ToString();
        day = System.Convert.ToInt32(dayText);
        dt.SetDay(day);

        // Get all the pet rocks available and the choose 1
        InstancesPetRocks = GameObject.FindGameObjectsWithTag("Pet Rock");
        // The upper bound is exclusive, so with three rocks rand is 0 to 2; rand 1 deactivates
        // rocks 0 and 2.
        int rand = Random.Range(0, InstancesPetRocks.Length);
        for (int i = 0; i < InstancesPetRocks.Length; i++)
        {
            if (rand != i)
            {
                InstancesPetRocks[i].SetActive(false);
            }
        }
    }

    public void OffDialogue()
    {
        SetStopPlayer(false);
    }

    public void SetStopPlayer(bool setmove)
    {
        stopPlayer = setmove;
    }

    public bool GetStopPlayer()
    {
        return stopPlayer;
    }
}
