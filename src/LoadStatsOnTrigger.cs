/*
 * When a player enters this trigger and a stats holder exists, every player reloads its saved
 * stats. The holder is then destroyed so later entries find nothing to load.
 */
using UnityEngine;

public class LoadStatsOnTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && FindObjectOfType<SaveStatsFromScene>())
        {
            GameObject[] g = ExtensionMethods.findPlayers();
            foreach(GameObject s in g)
            {
                s.GetComponent<PlayerScript>().getSavedStats();
            }
            FindObjectOfType<SaveStatsFromScene>().die();
        }
    }
}
