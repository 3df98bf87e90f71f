/*
 * Turns on the platform's WaypointMovement while players stand in this trigger. With one player,
 * any contact starts it; with two, both must report playerOnPlatform, and this object's polygon
 * collider then turns off. Players is refreshed on each trigger entry.
 */
using UnityEngine;

public class PlatformActivatorScript : MonoBehaviour
{
    GameObject[] Players;
    WaypointMovement Platform;

    bool playersInBounds;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "platform" that carries WaypointMovement.
        Platform = GameObject.FindGameObjectWithTag("platform").GetComponent<WaypointMovement>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Players = GameObject.FindGameObjectsWithTag("Player");
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("Player") && Players.Length == 2)
        {
            checkPlayers();
        }

        else if (col.gameObject.tag.Equals("Player") && Players.Length == 1)
        {
            Platform.enabled = true;
        }
    }

    void checkPlayers()
    { 
        if (Players[0].GetComponent<PlayerScript>().playerOnPlatform == true && Players[1].GetComponent<PlayerScript>().playerOnPlatform == true)
        {
            Platform.enabled = true;
            GetComponent<PolygonCollider2D>().enabled = false;
        }
        else
        {
            // If only one of the two players is on the platform, it is disabled again.
            Platform.enabled = false;
        }
    }
}
