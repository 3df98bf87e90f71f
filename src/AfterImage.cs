/*
 * Fades a sprite from max alpha toward zero, then snaps it back to full alpha at the player's
 * current position and rotation, leaving a repeating ghost of the player. The object destroys
 * itself once the player reference is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class AfterImage : MonoBehaviour
{
    private SpriteRenderer sr;
    public float current;
    public float max = 0.5f;
    public float speed = 0.01f;
    public bool effectOn;
    public GameObject player;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        current = max;
    }

    void FixedUpdate()
    {
        if (effectOn && player != null)
        {
            // With the defaults, alpha starts at 0.5 and drops by 0.01 each physics step, so the
            // ghost jumps to the player about every 50 steps.
            current -= speed;
            if (current <= 0)
            {
                transform.position = player.transform.position;
                transform.eulerAngles = player.transform.eulerAngles;
                current = max;
            }

            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, current);
        }
        if (player == null)
        {
            Destroy(gameObject);
        }
    }
}
