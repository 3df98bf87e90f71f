/*
 * Moves the object diagonally by speed on both axes each physics step while active; the wall
 * triggers in ChangeDirection flip the horizontal or vertical flag through changeDirection.
 */
using UnityEngine;

public class BossMove : MonoBehaviour
{
    public bool active;

    bool goingRight;
    bool goingUp;
    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (active)
        {
                if (goingRight)
                {
                    // Translate works in local space, so a rotated boss travels along its rotated
                    // axes.
                    gameObject.transform.Translate(new Vector2(speed, 0));

                }
                else
                {
                    gameObject.transform.Translate(new Vector2(-speed, 0));
                }
                if (goingUp)
                {
                    gameObject.transform.Translate(new Vector2(0, speed));
                }
                else
                {
                    gameObject.transform.Translate(new Vector2(0, -speed));
                }
        }
    }

    public void changeDirection(string direction)
    {
        switch (direction)
        {
            case "Right":
                goingRight = true;
                break;
            case "Left":
                goingRight = false;
                break;
            case "Up":
                goingUp = true;
                break;
            case "Down":
                goingUp = false;
                break;

        }
        // Every call, even with an unmatched string, picks a new speed between 0.1 and 0.2, and
        // both axes share it.
        speed = Random.Range(0.1f, 0.2f);
    }

    public void setActive(bool set)
    {
        if (set)
        {
            active = true;
        }
        else
        {
            active = false;
        }
    }
}
