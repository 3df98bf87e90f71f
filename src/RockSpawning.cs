/*
 * Moves this object to the position of one randomly chosen child, picked once at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class RockSpawning : MonoBehaviour
{
    private List<GameObject> spawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        spawnPoint = new List<GameObject>();

        int childCount = transform.childCount;

        // Starting at 1 skips child 0, so at least two children are needed.
        for (int i = 1; i < childCount; i++)
        {
            spawnPoint.Add(transform.GetChild(i).gameObject);
        }


        transform.position = spawnPoint[Random.Range(0, spawnPoint.Count)].transform.position;
    }
}
