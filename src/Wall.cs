/*
 * Destroys any player bullet that enters this wall's trigger.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "PlayerBullet")
        {
            Destroy(col.gameObject);
        }
    }
}
