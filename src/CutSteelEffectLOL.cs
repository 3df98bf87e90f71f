/*
 * Spawns the effect prefab at this object's position when it touches a player, player shield or
 * wall, and again on every physics step the overlap lasts.
 */
using UnityEngine;

public class CutSteelEffectLOL : MonoBehaviour
{
    public GameObject effect;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "PlayerShield" || col.tag == "Wall")
        {
            Instantiate(effect, transform.position, Quaternion.identity);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "PlayerShield" || col.tag == "Wall")
        {
            Instantiate(effect, transform.position, Quaternion.identity);
        }
    }
}
