/*
 * Grows an explosion sprite at an accelerating rate until it passes maxExpand and is destroyed,
 * optionally blinking, and freezes while inside a TimeStop collider.
 */
using UnityEngine;

public class BossBombExplosion : MonoBehaviour
{
    public float expandSpeed;
    public float mainScale = 0.3f;
    public float maxExpand;
    public bool willFlash;
    float flash = 0.1f;
    bool invisible = true;
    SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        ExtensionMethods.playSfx(5, 0.4f);
    }
    bool active = true;
    void FixedUpdate()
    {
        if (active)
        {
            transform.localScale = new Vector3(mainScale, mainScale);
            if (mainScale > maxExpand)
            {
                Destroy(gameObject);
            }
            else
            {
                // Growth is geometric: expandSpeed gains 5% per step, so with expandSpeed 0.01 the
                // scale goes 0.3, 0.3105, about 0.3215 and so on.
                expandSpeed = expandSpeed * 1.05f;
                mainScale += expandSpeed;
            }
            if (willFlash)
            {
                // flash starts at 0.1 and drops by 0.1 per step, so after the first toggle the
                // sprite alternates between opaque and transparent every second step.
                if (flash < 0)
                {
                    if (invisible)
                    {
                        sr.color = new Color(1f, 1f, 1f, 1f);
                        invisible = false;
                    }
                    else
                    {
                        sr.color = new Color(1f, 1f, 1f, 0f);
                        invisible = true;
                    }
                    flash = 0.1f;
                }
                flash -= 0.1f;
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
