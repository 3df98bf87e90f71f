/*
 * Reads its damage once at spawn from the player stats on the "Data Transfer" object, and destroys
 * itself on walls or doors.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    float damage;

    // Start is called before the first frame update
    void Start()
    {
        damage = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>().GetPlayerStats().GetDamage();

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Wall" || col.tag == "Door")
        {
            Destroy(gameObject);
        }
    }

    public float GetDamage()
    {
        return damage;
    }
}
