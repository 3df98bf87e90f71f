using UnityEngine;

/// <summary>
/// Carries the game's state between scenes. It sits on the object named and tagged "Data Transfer",
/// beside PlayerStats and DonDestroyOnLoadScript. Mission 0 is Survival, and mission i is the
/// mission of day i.
/// </summary>
public class DataTransfer : MonoBehaviour
{
    public string[] missionNames;
    public string[] missionDescriptions;

    int day;
    bool player2Connected;
    string previousSceneName;
    string missionChosenName;
    string newMissionName = string.Empty;
    bool finishedMission;
    bool stoppedMission;

    void Awake()
    {
        // The levels are turned into stat values before any player reads them in Start.
        GetPlayerStats().UpdatePlayerStats();
    }

    public PlayerStats GetPlayerStats()
    {
        return GetComponent<PlayerStats>();
    }

    public void SetDay(int newDay)
    {
        day = newDay;
    }

    public int GetDay()
    {
        return day;
    }

    public void SetPlayer2Connected(bool connected)
    {
        player2Connected = connected;
    }

    public bool GetPlayer2Connected()
    {
        return player2Connected;
    }

    public void SetPreviousSceneName(string sceneName)
    {
        previousSceneName = sceneName;
    }

    public string GetPreviousSceneName()
    {
        return previousSceneName;
    }

    public void SetMissionChosenName(string missionName)
    {
        missionChosenName = missionName;
    }

    public string GetMissionChosenName()
    {
        return missionChosenName;
    }

    public string GetMissionName(int index)
    {
        return missionNames[index];
    }

    public int GetMissionNameSize()
    {
        return missionNames.Length;
    }

    public string GetMissionDescription(int index)
    {
        return missionDescriptions[index];
    }

    /// <summary>
    /// The mission the phone announced; string.Empty while there is none.
    /// </summary>
    public void SetNewMissionNames(string missionName)
    {
        newMissionName = missionName;
    }

    public string GetNewMissionName()
    {
        return newMissionName;
    }

    public void FinishedMission()
    {
        finishedMission = true;
    }

    /// <summary>
    /// A won mission is rewarded once, so reading the flag clears it.
    /// </summary>
    public bool GetFinishedMission()
    {
        bool finished = finishedMission;
        finishedMission = false;
        return finished;
    }

    public void SetStoppedMission(bool stopped)
    {
        stoppedMission = stopped;
    }
}
