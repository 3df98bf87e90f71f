using UnityEngine;

/// <summary>
/// The boss's bullet. It flies from where it spawned toward the side of its shoot point, speed
/// units per physics step, and pauses inside a TimeStop trigger.
/// </summary>
public class ClusterBullet : MonoBehaviour
{
    public Transform shootPoint;
    public float speed = 0.1f;

    Vector2 direction;
    bool active = true;

    void Start()
    {
        // The direction is taken once, so the bullet keeps its line while the boss turns.
        direction = ((Vector2)shootPoint.position - (Vector2)transform.position).normalized;
    }

    void FixedUpdate()
    {
        if (active)
        {
            transform.position += (Vector3)(direction * speed);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            active = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            active = true;
        }
    }
}
