/*
 * On entering a Wall trigger, tells the boss to switch to this object's direction; the enum name
 * matches BossMove's case labels.
 */
using UnityEngine;

public class ChangeDirection : MonoBehaviour
{
    public enum directions {Right,Left,Up,Down};

    public directions direction;
    public BossMove bossScript;

    string chosenDirection;

    private void Start()
    {
        chosenDirection = direction.ToString();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Wall")
        {
            bossScript.changeDirection(chosenDirection);
        }
    }
}
