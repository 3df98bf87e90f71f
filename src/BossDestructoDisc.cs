/*
 * Each physics step, while not inside a TimeStop trigger, the disc grows and speeds up its spin
 * while pinned to the boss position. Once the spin reaches its maximum, it stops following the
 * boss and moves toward the nearest Player. Growth and spin rise by fixed amounts per physics
 * step, not per second.
 */
using UnityEngine;

public class BossDestructoDisc : MonoBehaviour
{
    public float speed;
    float size;
    public float rotateSpeed;
    public bool clockWise;
    bool chase;
    public GameObject player;
    public Transform bossPos;

    public float maxRotateSpeed = 15;
    public float spinSpeedIncrease = 0.1f;
    public float maxSize = 2;
    public float sizeSpeedIncrease = 0.1f;

    bool active = true;

    //everything is in fixed update because of time stop
    private void FixedUpdate()
    {
        if (active)
        {
            //size and rotation up
            if (maxSize > size)
            {
                // Scale is applied before size grows, so it lags one step behind; with size
                // starting at 0, sizeSpeedIncrease 0.1 and maxSize 2, growth ends after about 20
                // steps.
                transform.localScale = new Vector3(size, size);
                size += sizeSpeedIncrease;
            }
            if (rotateSpeed < maxRotateSpeed)
            {
                rotateSpeed += spinSpeedIncrease;
            }
            //start to chase when finished
            if (rotateSpeed >= maxRotateSpeed && !chase)
            {
                chase = true;
            }

            if (clockWise)
            {
                transform.Rotate(0, 0, rotateSpeed);
            }
            else
            {
                transform.Rotate(0, 0, -rotateSpeed);
            }

            if (chase)
            {
                if (player != null)
                {
                    // speed is a distance per physics step, not scaled by time.
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed);
                }
                else
                {
                    player = this.transform.FindClosestTag("Player");
                }
            }
            else
            {
                transform.position = bossPos.position;
            }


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
