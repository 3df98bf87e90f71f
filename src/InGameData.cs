using UnityEngine;

public class InGameData : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The flag is read here, before the Data Transfer object is destroyed below.
        if (!GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>().GetPlayer2Connected())
        {
            GameObject.Find("Player 2").SetActive(false);
        }

        Destroy(GameObject.FindGameObjectWithTag("Data Transfer"));
    }
}
