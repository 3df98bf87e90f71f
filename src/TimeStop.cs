/*
 * A bubble that follows the player at half alpha for four seconds, then makes its SlowScale
 * shrink. Start turns duration into an absolute end time.
 */
using UnityEngine;

public class TimeStop : MonoBehaviour
{
    public Transform player;
    private float duration = 4f;
    public SlowScale slowScale;
    public SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
       
        duration += Time.time;

        // Holds at Start whenever duration is positive: it sets the alpha SlowScale restores and
        // plays sound effect 0.
        if (duration > Time.time)
        {
            slowScale.originalAlpha = 0.5f;
            ExtensionMethods.playSfx(0);
        }
    }

    void FixedUpdate()
    {
        if (duration > Time.time)
        {
            if (player != null)
            {
                transform.position = player.position;
            }
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0.5f);
        }
        if (Time.time > duration)
        {
            slowScale.increase = false;
        }

    }
}
