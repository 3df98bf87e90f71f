using UnityEngine;

public class StayOnPlatform : MonoBehaviour
{
    GameObject target;
    Vector3 offset;

    void Start()
    {
        target = null;
    }

    /// <summary>
    /// Only the last collider reported is followed. The offset is refreshed every stay step, so the
    /// target can move while overlapping and still be carried.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        target = col.gameObject;
        offset = target.transform.position - transform.position;
    }

    void OnTriggerExit2D(Collider2D col)
    {
        target = null;
    }

    //Runs after every Update, so the target follows this object's final position.
    void LateUpdate()
    {
        if (target != null)
        {
            target.transform.position = transform.position + offset;
        }
    }
}
