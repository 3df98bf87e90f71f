/*
 * Scales a sprite between minSize and maxSize, once or back and forth. When it reaches maxSize it
 * can run a one-time scene change: it places and activates the players, destroys two linked
 * objects, hides the black screen, activates another object and calls playBgm with 2. While size
 * stays at or above maxSize, it then lowers the alpha and brightens the colour each step, and
 * destroys itself when the alpha reaches zero. Start must run first, since it records the starting
 * colour the fade works from.
 */
using UnityEngine;

public class ScaleDisco : MonoBehaviour
{

    public bool increase = true;
    public float maxSize;
    public float minSize;
    public float size;
    public float speed;
    private bool active = true;
    public bool repeat;
    public bool hideWhenMinSize;
    public bool hideWhenMaxSize;
    public SpriteRenderer sr;
    public float originalAlpha;
    public bool ignoreTimeStop;
    public bool destroyWhenMinSize;
    private float red, green, blue;
    public float colorChangeSpeed;
    public float fadeSpeed;
    public bool whenMaxChangeColor = true;
    public GameObject destroyThisToo;
    public GameObject destroyThisToo2;
    private bool destroyed;
    public GameObject blackScreen;
    public GameObject bosslol;
    public GameObject player1, player2;
    public Transform player1Position, player2Position;
    // Start is called before the first frame update
    void Start()
    {
        originalAlpha = sr.color.a;
        red = sr.color.r;
        green = sr.color.g;
        blue = sr.color.b;
    }
    void FixedUpdate()
    {
            if (active) {
                if (!repeat)
                {
                    if (increase)
                    {
                        // localScale is set before size changes, so the applied scale trails size
                        // by one step; in this mode growth stops for good once size reaches
                        // maxSize.
                        if (maxSize > size)
                        {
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
                    // In repeat mode reaching a bound only flips the direction, so the sprite
                    // keeps pulsing.
                    if (increase)
                    {
                        if (maxSize > size)
                        {
                            transform.localScale = new Vector3(size, size);
                            size += speed;
                        }
                        else
                        {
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
                if (destroyWhenMinSize && size <= minSize)
                {
                    Destroy(gameObject);
                }
                if (hideWhenMinSize)
                {
                    if (size <= minSize)
                    {
                        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
                    }
                    else
                    {
                        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, originalAlpha);
                    }
                }
            if (whenMaxChangeColor)
            {
                // The destroyed flag limits the scene change to one run, while the fade below
                // continues on every step that size is at or above maxSize.
                if (size >= maxSize)
                {
                    if (!destroyed) {
                        player1.transform.position = player1Position.position;
                        player1.SetActive(true);
                        // The second player is placed and shown only when the object tagged
                        // GameMaster reports two players.
                        if(GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().playerCount == 2) {
                            player2.transform.position = player2Position.position;
                            player2.SetActive(true);
                        }
                        Destroy(destroyThisToo);
                        Destroy(destroyThisToo2);
                        blackScreen.SetActive(false);
                        bosslol.SetActive(true);
                        ExtensionMethods.playBgm(2);
                        destroyed = true;
                    }
                    originalAlpha -= fadeSpeed;
                    red += colorChangeSpeed;
                    blue += colorChangeSpeed;
                    green += colorChangeSpeed;
                    // The colour is written only while at least one channel is below 1; after that
                    // originalAlpha keeps falling unseen until it reaches zero. With fadeSpeed
                    // 0.01 and full starting alpha, that takes 100 steps.
                    if(red<1 || blue < 1 || green < 1)
                    {
                        sr.color = new Color(red, green, blue, originalAlpha);
                    }
                    if (originalAlpha <= 0)
                    {
                        Destroy(gameObject);
                    }
                } 
            }
            }
    }
}
