/*
 * Moves a bomb toward a target point each physics step and, once its countdown runs out, spawns an
 * explosion and removes itself; TimeStop triggers pause it.
 */
using UnityEngine;


public class BossBomb : MonoBehaviour
{

    public float explosionCooldown;
    public Vector3 target;
    public float speedToTarget;
    public GameObject explosionPrefab;

    private bool active = true;

    void FixedUpdate()
    {
        if (active)
        {
            // speedToTarget is the distance moved per physics step, not per second.
            transform.position = Vector3.MoveTowards(transform.position, target, speedToTarget);

            // The countdown is measured in physics steps: each step removes 0.1 whatever the step
            // length.
            explosionCooldown -= 0.1f;
            if (explosionCooldown < 0)
            {
                Instantiate(explosionPrefab, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            // While the bomb overlaps a TimeStop trigger, both movement and countdown pause;
            // leaving it resumes them.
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
