/*
 * Grows or shrinks the object's uniform scale by speed each physics step between minSize and
 * maxSize, once or back and forth when repeat is set. At the limits it can destroy the object,
 * activate another object, or hide the sprite by zeroing its alpha and restore originalAlpha
 * otherwise. Overlapping a TimeStop-tagged trigger pauses all of this unless ignoreTimeStop is
 * set. TimeStop also changes originalAlpha and increase from outside.
 */
using UnityEngine;

public class SlowScale : MonoBehaviour
{
    public float maxSize;
    public float minSize;

    public float size;
    public float speed;
    public bool increase = true;
    public bool repeat;
    public bool hideWhenMinSize;
    public bool hideWhenMaxSize;
    public SpriteRenderer sr;
    public float originalAlpha;
    private bool active = true;
    public bool ignoreTimeStop;
    public bool destroyWhenMinSize;
    public bool activateWhenMax;
    public GameObject activateThis;

    // Start is called before the first frame update
    void Start()
    {
        // TimeStop overwrites this from its own Start.
        originalAlpha = sr.color.a;
    }

    void FixedUpdate()
    {
        if (active)
        {
            if (!repeat)
            {
                if (increase)
                {
                    if (maxSize > size)
                    {
                        // Scale is applied before size steps, so the shown scale trails size by
                        // one step. E.g. with size 0.9, max 1 and speed 0.2, scale becomes 0.9 and
                        // size 1.1, then growth stops with scale still 0.9. The z scale is set to
                        // 0.
                        transform.localScale = new Vector3(size, size);
                        size += speed;
                    }
                }
                else
                {
                    if (minSize < size)
                    {
                        transform.localScale = new Vector3(size, size);
                        size -= speed;
                    }
                }
            }
            else
            {
                if (increase)
                {
                    if (maxSize > size)
                    {
                        transform.localScale = new Vector3(size, size);
                        size += speed;
                    }
                    else
                    {
                        // A step that finds the limit only turns the direction and does not scale,
                        // so each turn costs one idle step.
                        increase = false;
                    }

                }
                else
                {
                    if (minSize < size)
                    {
                        transform.localScale = new Vector3(size, size);
                        size -= speed;
                    }
                    else
                    {
                        increase = true;
                    }
                }
            }

            // Checked every step, so a repeating shrink also destroys the object as soon as size
            // reaches minSize.
            if (destroyWhenMinSize)
            {
                if (size <= minSize)
                {
                    Destroy(gameObject);
                }
            }

            if (activateWhenMax)
            {
                if (size >= maxSize)
                {
                    // Runs on every step while size is at or above maxSize.
                    activateThis.SetActive(true);
                }
            }

            // If both hide flags are set, the hideWhenMaxSize branch writes alpha last and its
            // value wins, e.g. at minSize the sprite stays visible.
            if (hideWhenMinSize)
            {
                if (size <= minSize)
                {
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0f);
                }
                else
                {
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, originalAlpha);
                }
            }
            if (hideWhenMaxSize)
            {
                if (size >= maxSize)
                {
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0f);
                }
                else
                {
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, originalAlpha);
                }
            }
        }
    }

    /// <summary>
    /// This fires on every physics step of the overlap; leaving the trigger resumes scaling.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "TimeStop" && !ignoreTimeStop)
        {
            active = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TimeStop" && !ignoreTimeStop)
        {
            active = true;
        }
    }
}
