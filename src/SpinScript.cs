/*
 * Turns the object about z by rotateSpeed degrees each physics step, with the sign set by
 * clockWise.
 */
using UnityEngine;

public class SpinScript : MonoBehaviour {

    public float rotateSpeed;
    public bool clockWise = true;

    bool active = true;

    void FixedUpdate () {

        if (active)
        {
            if (clockWise)
            {
                transform.Rotate(0, 0, rotateSpeed);
            }
            else
            {
                transform.Rotate(0, 0, -rotateSpeed);
            }
        }
	}

    /// <summary>
    /// Stay clears active on each step of overlap with a TimeStop trigger and exit restores it, so
    /// spinning pauses inside.
    /// </summary>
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
