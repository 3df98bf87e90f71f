/*
 * Trigger zone that, once the right players have entered, enables every object in activates and
 * then destroys its own GameObject. Without needBothPlayers, the first collider tagged "Player"
 * fires it. With needBothPlayers, each entry reads playerCount from the GameMaster on the object
 * tagged "GameMaster". At one player the first entry fires it; at two it counts entries against
 * exits and fires when both are inside at once.
 */
using UnityEngine;

public class Activator : MonoBehaviour
{ 
    public bool needBothPlayers;

    public GameObject[] activates;

    private bool twoPlayers;
    private int playerCount;
    private int playersInArea;

    private void OnTriggerEnter2D(Collider2D col) 
    {
        if (needBothPlayers)
        {
            playerCount = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().playerCount;
            // If playerCount is neither 1 nor 2, for example 0, twoPlayers keeps the value set on
            // the previous entry.
            if (playerCount == 1)
            {
                twoPlayers = false;
            }
            else if (playerCount == 2)
            {
                twoPlayers = true;
            }

            if(!twoPlayers)
            {
                if (col.tag == "Player")
                {
                    foreach (GameObject activate in activates)
                    {
                        activate.SetActive(true);
                    }
                    Destroy(this.gameObject);
                }
            }
            else
            {
                if (col.tag == "Player")
                {
                    playersInArea++;
                    if (playersInArea == 2)
                    {
                        foreach (GameObject activate in activates)
                        {
                            activate.SetActive(true);
                        }
                        Destroy(this.gameObject);

                    }
                }
            }

            
        }
        else
        {
            if (col.tag == "Player")
            {
                foreach (GameObject activate in activates)
                {
                    activate.SetActive(true);
                }
                Destroy(this.gameObject);
            }
        }
        
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (twoPlayers)
        {
            if (col.tag == "Player")
            {
                playersInArea--;
            }
        }
    }
}
