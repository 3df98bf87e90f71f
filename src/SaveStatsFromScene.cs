/*
 * Singleton that survives scene loads and stores each player's HP, shield uses and time-stop uses,
 * keyed by object name, for another scene to read back. saveStats takes the snapshot, the getters
 * return values by name, and die removes the holder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SaveStatsFromScene : MonoBehaviour
{
    /// <summary>
    /// The first instance wins; later copies destroy themselves in Awake, so Instance keeps
    /// pointing at the first.
    /// </summary>
    public static SaveStatsFromScene Instance { get; private set; }

    private bool accesableData;

    /// <summary>
    /// An HP of -1 means that player was never saved.
    /// </summary>
    private int player1Hp = -1;
    private int player2Hp = -1;
    private float player1ShieldUses;
    private float player2ShieldUses;
    private float player1TimeStopUses;
    private float player2TimeStopUses;

    private GameObject[] players;

    private void Awake()
    {
        if(Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void saveStats()
    {
        players = ExtensionMethods.findPlayers();
        foreach(GameObject g in players)
        {
            // Only objects named exactly "Player 1" or "Player 2" are stored; any other player
            // object is skipped.
            if (g.name == "Player 1")
            {
                player1Hp = g.GetComponent<PlayerScript>().getHp();
                player1ShieldUses = g.GetComponent<PlayerScript>().getShieldUses();
                player1TimeStopUses = g.GetComponent<PlayerScript>().getTimeStopUses();
            }
            else if (g.name == "Player 2")
            {
                player2Hp = g.GetComponent<PlayerScript>().getHp();
                player2ShieldUses = g.GetComponent<PlayerScript>().getShieldUses();
                player2TimeStopUses = g.GetComponent<PlayerScript>().getTimeStopUses();
            }
        }
    }

    public int getHp(string name)
    {
        if (name == "Player 1")
        {
            return player1Hp;
        }
        else if (name == "Player 2")
        {
            return player2Hp;
        }
        // An unknown name returns 0, which differs from the -1 of unsaved HP.
        return 0;
    }

    public float getShieldUses(string name)
    {
        if (name == "Player 1")
        {
            return player1ShieldUses;
        }
        else if (name == "Player 2")
        {
            return player2ShieldUses;
        }
        return 0;
    }

    public float getTimeStopUses(string name)
    {
        if (name == "Player 1")
        {
            return player1TimeStopUses;
        }
        else if (name == "Player 2")
        {
            return player2TimeStopUses;
        }
        return 0;
    }

    public void die()
    {
        // Once destroyed, Instance compares equal to null through Unity's overloaded ==, so a
        // later copy can register in its place.
        Destroy(gameObject);
    }
}
