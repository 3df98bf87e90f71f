/*
 * Pushes players standing in its trigger in the chosen direction, speeding up by increaseSpeed on
 * each contact step until it passes maxSpeed. After roughly ten contact steps, it can gather all
 * players onto the one in contact, once. When players leave and the counter of gathered players
 * reaches zero, the collider becomes solid.
 */
using UnityEngine;

public class SpeedPlatform : MonoBehaviour
{
    public enum directions
    {
        Up,
        Down,
        Left,
        Right
    }

    public directions direction;
    private string chosenDirection;

    public float speed;
    public float maxSpeed;

    public float increaseSpeed = 0.05f;

    public bool teleportOtherPlayer;
    private bool playersTogether;
    private float timeToUnite = 1f;
    private int playerCount;

    // Start is called before the first frame update
    void Start()
    {
        chosenDirection = direction.ToString();
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (!playersTogether)
            {
                if (timeToUnite > 0)
                {
                    // timeToUnite starts at 1 and loses 0.1 per contact step from any player.
                    timeToUnite -= 0.1f;
                }
                if (timeToUnite < 0)
                {
                    if (teleportOtherPlayer)
                    {
                        GameObject[] g = ExtensionMethods.findPlayers();
                        foreach (GameObject h in g)
                        {
                            h.transform.position = col.transform.position;
                            // The count covers every gathered player, the one in contact included;
                            // it only grows when teleportOtherPlayer is set.
                            playerCount += 1;
                        }
                    }
                    playersTogether = true;
                }
            }
            if (maxSpeed > speed)
            {
                // Speed is shared by all players and never reset. E.g. with increaseSpeed 0.05 and
                // maxSpeed 0.12, speed runs 0.05, 0.1, 0.15, then stays.
                speed += increaseSpeed;
            }
            // Players are moved by rewriting the position directly, and assigning a Vector2 sets z
            // to 0.
            switch (chosenDirection)
            {
                case "Up":
                    col.transform.position = new Vector2(col.transform.position.x, col.transform.position.y + speed);
                    break;

                case "Down":
                    col.transform.position = new Vector2(col.transform.position.x, col.transform.position.y - speed);
                    break;

                case "Left":
                    col.transform.position = new Vector2(col.transform.position.x - speed, col.transform.position.y);
                    break;

                case "Right":
                    col.transform.position = new Vector2(col.transform.position.x + speed, col.transform.position.y);
                    break;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            playerCount -= 1;
            if (playerCount == 0)
            {
                // With two gathered players, the second exit reaches 0 and players can then
                // collide with the platform.
                GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }
    }
}
