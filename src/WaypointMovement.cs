using UnityEngine;

/// <summary>
/// Moves waypoints[0] toward waypoints[1] at platformSpeed units per second, one way only.
/// </summary>
public class WaypointMovement : MonoBehaviour
{

    public Transform[] waypoints;

    PlatformActivatorScript Activator;

    public float platformSpeed = 5.0f;
    public GameObject BottomCollider;
    public GameObject TopCollider;


    // Start is called before the first frame update
    void Start()
    {
        BottomCollider.GetComponent<BoxCollider2D>().enabled = true;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed stays per second.
        waypoints[0].transform.position = Vector3.MoveTowards(waypoints[0].transform.position, waypoints[1].transform.position, Time.deltaTime * platformSpeed);

        //This is here as otherwise the platform would eventually push someone through the collider. 
        if (waypoints[0].transform.position == waypoints[1].transform.position)
        {
            TopCollider.GetComponent<BoxCollider2D>().enabled = false;
        }


    }
}
