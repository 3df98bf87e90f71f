/*
 * Moves one colour channel of the sprite (red, green, blue or alpha, picked in the inspector) back
 * and forth between min and max by speed on each physics step. The other channels are copied
 * unchanged from the sprite's current colour.
 */
using UnityEngine;

public class DiscoFloor : MonoBehaviour
{
    private SpriteRenderer sr;
    [Range(0.0f, 1.0f)]
    public float min;
    [Range(0.0f, 1.0f)]
    public float current;
    [Range(0.0f, 1.0f)]
    public float max = 1f;
    public float speed = 0.001f;
    private bool add;

    public enum chosenColor
    {
        Red,
        Green,
        Blue,
        Alpha
    }
    public chosenColor whichColor;
    private string color;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        // The enum is turned into its name once, and FixedUpdate compares that string against each
        // channel name.
        color = whichColor.ToString();
    }

    void FixedUpdate()
    {
        // The direction flips only after the value passes a bound, so current can end up one step
        // past it; e.g. with max 1 and speed 0.3, the values run 0.9, 1.2, then fall. Since add
        // starts false, current first falls.
        if (add)
        {
            current += speed;
            if (current > max)
            {
                add = false;
            }
        }
        else
        {
            current -= speed;
            if (current < min)
            {
                add = true;
            }
        }

        if (color == "Red")
        {
            sr.color = new Color(current, sr.color.g, sr.color.b, sr.color.a);
        }
        else if (color == "Green")
        {
            sr.color = new Color(sr.color.r, current, sr.color.b, sr.color.a);
        }
        else if (color == "Blue")
        {
            sr.color = new Color(sr.color.r, sr.color.g, current, sr.color.a);
        }
        else if (color == "Alpha")
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, current);
        }
    }
}
