/*
 * While flash is set, blinks the sprite by swapping its alpha between 1 and 0 each time the
 * cooldown runs out. When flashingTime runs out, the sprite is left fully visible and flash is
 * cleared so it can be set again.
 */
using UnityEngine;

public class FlashSprite : MonoBehaviour
{
    public float flashingTime;
    public float flashCooldown;
    private float cooldown;

    private float time;
    private bool invisible = true;

    public bool flash;

    public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        time = flashingTime;
    }

    void FixedUpdate()
    {
        if (flash)
        {
            // Both timers lose 0.1 per physics step, so flashingTime 3 with flashCooldown 0.5
            // gives about 30 steps and a swap roughly every 6 steps. Since cooldown starts at 0,
            // the first step already swaps, to visible.
            cooldown -= 0.1f;
            time -= 0.1f;
            if (cooldown < 0)
            {
                if (invisible)
                {
                    spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
                    cooldown = flashCooldown;
                    invisible = false;
                }
                else
                {
                    spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0f);
                    cooldown = flashCooldown;
                    invisible = true;
                }
            }

            if (time < 0)
            {
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
                flash = false;
                time = flashingTime;
            }
        }
    }
}
