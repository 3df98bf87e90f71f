/*
 * Controls one player ship: it reads keyboard/mouse or gamepad input, moves and rotates the body,
 * fires bullets, and runs the shield, time-stop, post-hit flicker and spawn-in timers. Start loads
 * stats from the object tagged Data Transfer and finds the players by object name, because Player
 * 2's input scheme depends on Player 1's useController flag. Until spawnTime passes, the ship is
 * transparent and its capsule collider is off; FixedUpdate then activates it. Trigger and
 * collision callbacks route damage through takeDamage, which notifies GameMaster and GauntletMain
 * objects when they exist. After endStage, FixedUpdate stops handling input and timers.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    //Players Idle Sprites According to last taken damage

    public Sprite playerGreen;
    public Sprite playerYellow;
    public Sprite playerRed;

    //Player Components

    private SpriteRenderer sr;
    private Rigidbody2D rb;
    private BoxCollider2D playerCollider;

    //Platform holder
    GameObject playerHolder;

    [HideInInspector]
    public bool playerOnPlatform;

    //Player Bullet Variables

    public GameObject playerBullet;
    public Transform bulletSpawner;
    /// <summary>
    /// Time.time after which the next shot may fire; shootBullets pushes it forward by
    /// playerFireRate, so 0.1 allows at most about ten shots a second.
    /// </summary>
    private float canFire = 0f;
    private float playerBulletSpeed = 800;
    private float playerFireRate = 0.1f;

    //Player Shield Variables

    public GameObject playerShield;
    /// <summary>
    /// FixedUpdate lowers both by 0.02 each physics step, so at Unity's default 0.02 s step the
    /// shield lasts about 3 seconds and the cooldown ends about 0.1 s before the shield does.
    /// </summary>
    private float shieldDuration = 3f, shieldCooldown = 2.9f;

    float shieldCooldownTime, shieldTime;
    bool shieldOn, shieldCooldownOn;

    //Time Stop Variables

    public GameObject timeStopPrefab;
    public float timeStopCooldown;
    float timeStopCooldownTime;

    //Remaining shields and timestops
    float shieldUses = 2;
    /// <summary>
    /// Both use counters are replaced in PlayerStart by the DataTransfer stats and lose one per
    /// successful use.
    /// </summary>
    float timeStopUses = 1;

    //Player Movement Speed
    public float playerSpeed = 6;

    //Values used for Hp and Invisibility (Post Hit)
    private int hp;
    private int maxhp;
    private float flash;
    /// <summary>
    /// While gotHit is set, FixedUpdate lowers invinsibility and flash by 0.1 each physics step;
    /// invisible records which half of the flicker the sprite is in.
    /// </summary>
    private float invinsibility;
    private bool gotHit;
    private bool invisible;

    //Flicker speed while post hit invincibility is on
    public float flashCooldown;

    //Player Death Animation
    public GameObject diePrefab;

    //To know if a player uses a controller or keyboard/mouse
    public bool useController;

    /// <summary>
    /// Stays null unless an object tagged GauntletMaster exists at Start, and every use of it is
    /// guarded by a null check.
    /// </summary>
    GameObject gauntletMaster;

    //These values are used to select which input will be used for
    //Controller or KB/M.
    float horizontalMovement;
    float verticalMovement;
    float horizontalShooting;
    float verticalShooting;
    bool shootingButton,shieldButton,timeStopButton;

    /// <summary>
    /// An object named Player 1 must exist at Start; player2 stays null when no object is named
    /// Player 2.
    /// </summary>
    PlayerScript player1;
    PlayerScript player2;

    bool spawnPlayed = false;
    public GameObject spawnPlayerPrefab;
    public CapsuleCollider2D CC2D;

    public float spawnTime;

    public bool active = false;

    public makeMeTransparentNow transMe;

    public GameObject afterImagePrefab;

    DataTransfer dt;

    bool stageEnd = false;

    void Start()
    {
        // sr = GetComponent<Sprite renderer> for the player
		sr = GetComponent<SpriteRenderer>();

        // rb = GetComponent<Rigidbody2D> for the player
        rb = GetComponent<Rigidbody2D>();

        playerCollider = GetComponent<BoxCollider2D>();

        //dt - data transfer
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();

        //player 1 always, player 2 only if it exists
        player1 = GameObject.Find("Player 1").GetComponent<PlayerScript>();
        if (GameObject.Find("Player 2") != null)
        {
            player2 = GameObject.Find("Player 2").GetComponent<PlayerScript>();
        }

        PlayerStart();

        //if there is an object that has the GauntletMaster tag,
        //then setting gauntletMaster to be that gameobject.
        if(GameObject.FindGameObjectWithTag("GauntletMaster") != null)
        {
            gauntletMaster = GameObject.FindGameObjectWithTag("GauntletMaster");
        }

        if(!active)
        {
            // An inactive player starts fully transparent and with its capsule collider off until
            // FixedUpdate activates it.
            CC2D.enabled = false;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
            // Turns the inspector delay into an absolute time: a delay of 1.5 at Time.time 2 gives
            // 3.5, which FixedUpdate compares with Time.time.
            spawnTime += Time.time;
        } else
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
            CC2D.enabled = true;

            // An already active player skips the spawn wait and gets an AfterImage linked to this
            // object immediately.
            GameObject gonnaBeAfterImage = Instantiate(afterImagePrefab, transform.position, Quaternion.identity);
            gonnaBeAfterImage.GetComponent<AfterImage>().player = gameObject;
        }
    }

    /// <summary>
    /// Needs dt to be set first. Health is truncated to int, and hp and maxhp start equal.
    /// </summary>
    void PlayerStart()
    {
        // The inspector defaults for the use counts and playerSpeed are overwritten here, so the
        // stored stats decide them.
        shieldUses = dt.GetPlayerStats().BubbleShieldUses;
        timeStopUses = dt.GetPlayerStats().SystemFreezeUses;

        maxhp = hp = (int)dt.GetPlayerStats().GetHealth();
        playerSpeed = dt.GetPlayerStats().Speed;
    }

    void FixedUpdate()
    {
        if (!active)
        {
            // spawnPlayed ensures the spawn effect appears only on the first physics step, even
            // though this block runs every step until activation.
            if (!spawnPlayed)
            {
                Instantiate(spawnPlayerPrefab, transform.position, Quaternion.identity);
                spawnPlayed = true;
            }
            if (Time.time > spawnTime)
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
                CC2D.enabled = true;
                active = true;
                GameObject gonnaBeAfterImage = Instantiate(afterImagePrefab, transform.position, Quaternion.identity);
                gonnaBeAfterImage.GetComponent<AfterImage>().player = gameObject;
            }
        }

        // Before activation or after endStage, no input, movement, firing or countdown happens.
        if (!stageEnd && active)
        {
            // When Player 1 uses keyboard/mouse, Player 2 is forced onto a controller. The
            // resulting pairs are: Player 1 on keyboard gives Player 1 KB1 and Player 2
            // Controller1; Player 1 on a controller gives Player 1 Controller1, and Player 2 gets
            // KB1 or Controller2 depending on its own flag.
            if (gameObject.name == "Player 2" && !player1.useController)
            {
                useController = true;
            }

            if (gameObject.name == "Player 1" && !useController)
            {
                KB1();
            }
            if (gameObject.name == "Player 2" && useController && !player1.useController)
            {
                Controller1();
            }
            if (gameObject.name == "Player 2" && !useController && player1.useController)
            {
                KB1();
            }
            if (gameObject.name == "Player 1" && useController)
            {
                Controller1();
            }
            if (gameObject.name == "Player 2" && useController && player1.useController)
            {
                Controller2();
            }

            Vector2 movement = new Vector2(horizontalMovement, verticalMovement);

            // Normalizing makes any nonzero input full speed and keeps diagonals from going
            // faster: inputs (0.3, 0) and (1, 1) both give speed playerSpeed, and zero input stays
            // zero.
            rb.velocity = movement.normalized * playerSpeed;

            if (useController)
            {
                //Get the angles when using the right stick.
                float angle = Mathf.Atan2(verticalShooting, horizontalShooting) * Mathf.Rad2Deg;

                //If the stick is pushed far enough, that means you are actually using the joystick to look at a direction.
                //So look at that direction
                if (new Vector2(horizontalShooting, verticalShooting).magnitude > 0.19f)
                {
                    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                }

                //Shoot bullets
                if (shootingButton)
                {
                    shootBullets();
                }

                //Use the shield and time stop.
                if (shieldButton)
                {
                    useShield();
                }

                if (timeStopButton)
                {
                    useTimeStop();
                }
            }

            //If you are using the KB/M
            else if (!useController)
            {
                //Shoot bullets
                if (Input.GetMouseButton(0))
                {
                    shootBullets();
                }

                //Use the shield and time stop.
                if (Input.GetMouseButton(1))
                {
                    useShield();
                }
                if (Input.GetKey(KeyCode.F))
                {
                    useTimeStop();
                }

                // Aims every step at the mouse's world position through the main camera; this path
                // never reads the controller button fields.
                LookAt2D(transform, Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }

            //Post hit invinsibility
            if (gotHit)
            {
                invinsibility -= 0.1f;
                flash -= 0.1f;
                // Each time flash drops below zero, the alpha toggles between 0 and 1 and flash
                // restarts at flashCooldown; for example, a flashCooldown of 0.5 toggles about
                // every 6 steps.
                if (flash < 0)
                {
                    if (invisible)
                    {
                        sr.color = new Color(1, 1, 1, 1);
                        flash = flashCooldown;
                        invisible = false;
                    }
                    else
                    {
                        sr.color = new Color(1, 1, 1, 0);
                        flash = flashCooldown;
                        invisible = true;

                    }
                }
                if (invinsibility < 0)
                {
                    sr.color = new Color(1, 1, 1, 1);
                    gotHit = false;
                }
            }

            //Turning Shields off or on, depending on situation
            if (shieldOn)
            {
                shieldTime -= 0.02f;

                if (shieldTime < 0)
                {
                    // Setting SlowScale.increase to false retracts the shield, and clearing
                    // shieldOn makes takeDamage accept hits again.
                    playerShield.GetComponent<SlowScale>().increase = false;
                    shieldOn = false;
                }
            }

            if (shieldCooldownOn)
            {
                shieldCooldownTime -= 0.02f;

                if (shieldCooldownTime < 0)
                {
                    shieldCooldownOn = false;
                }
            }

            //Time Stop cooldown
            if (timeStopCooldownTime > 0)
            {
                // Counts down by 0.02 per step while positive; useTimeStop accepts a new use once
                // it is zero or below.
                timeStopCooldownTime -= 0.02f;
            }
        }
    }
    //OnTrigger to stay with platform if you are standing on it.
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Activator")
        {
            // One holder per player is created and then reused. The player is parented to it and
            // the holder to the platform, so the player moves with the platform while inside its
            // trigger.
            if (playerHolder == null)
            {
                playerHolder = new GameObject();
            }
            transform.parent = playerHolder.transform;
            playerHolder.transform.parent = col.transform;
            playerOnPlatform = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Activator")
        {
            // Only the player is unparented; the holder stays a child of the last platform and is
            // reused next time.
            transform.parent = null;
            playerOnPlatform = false;
        }
    }

    //OnTriggerEnter2D, if hit by enemy bullets.
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "EnemyBullet" || col.tag == "SuicideBomber")
        {
            // Bullets and suicide bombers that enter the trigger are destroyed and cost a hit;
            // Enemy triggers cost a hit but are not destroyed.
            Destroy(col.gameObject);
            takeDamage();
        }
        if(col.tag == "Enemy")
        {
            takeDamage();
        }
    }

    //OnCollisionEnter2D, do damage.
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Enemy" || col.collider.tag == "Boss")
        {
            takeDamage();
        }

        if(col.collider.tag == "SuicideBomber")
        {
            // A suicide bomber that collides physically is destroyed here without calling
            // takeDamage.
            Destroy(col.gameObject);
        }
    }

    //If colliding, do damage.
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "Enemy" || col.collider.tag == "Boss")
        {
            // Runs on every physics step of contact, but the guard in takeDamage means contact
            // costs at most one hp per invincibility window.
            takeDamage();
        }
    }

    void takeDamage()
    {
        // Hits during post-hit invincibility or while the shield is on change nothing.
        if (!gotHit && !shieldOn)
        {
            // hp is lowered and the sprite recolored before the gauntlet is told of the hit and
            // before the death check.
            changeHp(-1);
            if (gauntletMaster != null)
            {
                gauntletMaster.GetComponent<GauntletMain>().takeHit();
            }
            if (hp <= 0)
            {

                //Play sound, make the sprite invisible and spawn the death animation.
                ExtensionMethods.playSfx(4);
                sr.color = new Color(1, 1, 1, 0);
                Instantiate(diePrefab, transform.position, Quaternion.identity);

                if (GameObject.FindGameObjectWithTag("GameMaster") != null)
                {
                    GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().playerDestroyed();
                }
                if (gauntletMaster != null)
                {
                    gauntletMaster.GetComponent<GauntletMain>().GameOver();
                }

                //Destory the player object
                Destroy(this.gameObject);
            }
            else
            {
                //Play sound, start invisibility and play the flicker
                ExtensionMethods.playSfx(3);

                // FixedUpdate lowers this by 0.1 per step, so invincibility lasts about 100
                // physics steps.
                invinsibility = 10;
                gotHit = true;
                flash = flashCooldown;
            }
        }
    }

    //Insta kill the player
    public void instaKill()
    {
        // Unlike takeDamage, this ignores the shield, invincibility and hp and runs the same death
        // steps directly.
        ExtensionMethods.playSfx(4);
        sr.color = new Color(1, 1, 1, 0);
        Instantiate(diePrefab, transform.position, Quaternion.identity);
        if (GameObject.FindGameObjectWithTag("GameMaster") != null)
        {
            GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().playerDestroyed();
        }
        if (gauntletMaster != null)
        {
            gauntletMaster.GetComponent<GauntletMain>().GameOver();
        }
        Destroy(this.gameObject);
    }

    public void endStage()
    {
        // Zeroing the velocity once stops input-driven motion, because with stageEnd set,
        // FixedUpdate no longer writes rb.velocity.
        rb.velocity = Vector3.zero;
        stageEnd = true;
    }

    //Change Hp
    void changeHp(int ammount)
    {
        // hp is not clamped, so it can reach zero or below, which takeDamage treats as death.
        hp += ammount;

        //Change colour of the player, depending on how low his hp is
        float tempHp = hp;
        float tempMaxHp = maxhp;
        // A ratio of 0.7 or more is green; below that, exactly 1 hp is red and anything else is
        // yellow. With maxhp 5, hp 4 (0.8) is green, hp 3 (0.6) is yellow and hp 1 (0.2) is red;
        // with maxhp 1, hp 1 stays green.
        float HealthBasedOnmaxHp = Mathf.Clamp01(tempHp / tempMaxHp);
        if (HealthBasedOnmaxHp >= 0.7f)
        {
            sr.sprite = playerGreen;
        }
        else if (hp == 1)
        {
            sr.sprite = playerRed;
        }
        else
        {
            sr.sprite = playerYellow;
        }
    }

    public int getHp()
    {
        return hp;
    }

    public float getShieldUses()
    {
        return shieldUses;
    }

    public float getTimeStopUses()
    {
        return timeStopUses;
    }

    public void getSavedStats()
    {
        // Needs a SaveStatsFromScene object in the scene and maxhp already set by Start, because
        // the ratio below divides by it.
        SaveStatsFromScene theScript = FindObjectOfType<SaveStatsFromScene>();
        // A stored hp of -1 for this object's name removes the player from the scene.
        if(theScript.getHp(name) == -1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Restores hp and the use counts keyed by the GameObject name, then picks the sprite
            // with the same rule as changeHp.
            hp = theScript.getHp(name);
            shieldUses = theScript.getShieldUses(name);
            timeStopUses = theScript.getTimeStopUses(name);

            float tempHp = hp;
            float tempMaxHp = maxhp;
            float HealthBasedOnmaxHp = Mathf.Clamp01(tempHp / tempMaxHp);
            print(HealthBasedOnmaxHp);
            if (HealthBasedOnmaxHp >= 0.7f)
            {
                sr.sprite = playerGreen;
            }
            else if (hp == 1)
            {
                sr.sprite = playerRed;
            }
            else
            {
                sr.sprite = playerYellow;
            }
        }
    }

    //Look at script
    void LookAt2D(Transform transform, Vector2 target)
    {
        // The parameter shadows the component's own transform, so the transform passed in is the
        // one rotated.
        Vector2 origin = transform.position;
        Vector2 direction = target - origin;
 
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    void shootBullets() 
    {
        if (Time.time > canFire)
		{
            transMe.doIt();
			GameObject bullet = Instantiate(playerBullet, bulletSpawner.position, bulletSpawner.rotation);
            // Ignoring collisions between the new bullet's BoxCollider2D and the player's keeps
            // the bullet from hitting its shooter.
            Physics2D.IgnoreCollision(bullet.GetComponent<BoxCollider2D>(), playerCollider);
			// Pushes the bullet along transform.right, which the stick angle or LookAt2D has
			// pointed in the aim direction.
			bullet.GetComponent<Rigidbody2D>().AddForce(transform.right * playerBulletSpeed);
			canFire = Time.time + playerFireRate;
            ExtensionMethods.playSfx(2, 0.2f);

            //Destroy the spawned bullets after 3 seconds.
            Destroy(bullet, 3);
        }
    }

    //Use the shield
    void useShield()
    {
        // A use needs an expired cooldown and a remaining charge; each successful use restarts the
        // grow animation from size 0 and resets both timers.
        if (shieldCooldownTime <= 0 && shieldUses > 0)
        {
            playerShield.GetComponent<SlowScale>().size = 0;
            playerShield.GetComponent<SlowScale>().increase = true;

            shieldTime = shieldDuration;
            shieldCooldownTime = shieldCooldown;
            shieldOn = true;
            shieldCooldownOn = true;
            shieldUses = shieldUses - 1;
        }
    }

    //Use the time stop
    void useTimeStop()
    {
        if (timeStopCooldownTime <= 0 && timeStopUses > 0)
        {
            // The spawned TimeStop receives this player's transform, and the cooldown restarts
            // from the inspector value timeStopCooldown.
            Instantiate(timeStopPrefab, transform.position, Quaternion.identity).GetComponent<TimeStop>().player = transform;
            timeStopCooldownTime = timeStopCooldown;
            timeStopUses = timeStopUses - 1;
        }
    }

    //Get the values for input depending what will the player use, starting with KB/M
    void KB1()
    {
        // Reads only the movement axes; keyboard players aim and use abilities through the mouse
        // and F key in FixedUpdate.
        horizontalMovement = Input.GetAxis("Player 1 KHorizontal");
        verticalMovement = Input.GetAxis("Player 1 KVertical");
    }
    void KB2()
    {
        horizontalMovement = Input.GetAxis("Player 2 KHorizontal");
        verticalMovement = Input.GetAxis("Player 2 KVertical");
    }

    //Same as above but for controller
    void Controller1()
    {
        // Fills every input field from the Player 1 controller mapping; Controller2 does the same
        // with the Player 2 axis and button names.
        horizontalMovement = Input.GetAxis("Player 1 LJHorizontal");
        verticalMovement = Input.GetAxis("Player 1 LJVertical");
        horizontalShooting = Input.GetAxis("Player 1 RJHorizontal");
        verticalShooting = Input.GetAxis("Player 1 RJVertical");
        shootingButton = InputManager.Player1RTriggerBool();
        shieldButton = Input.GetButton("Player 1 XButton");
        timeStopButton = Input.GetButton("Player 1 YButton");
    }
    void Controller2()
    {
        horizontalMovement = Input.GetAxis("Player 2 LJHorizontal");
        verticalMovement = Input.GetAxis("Player 2 LJVertical");
        horizontalShooting = Input.GetAxis("Player 2 RJHorizontal");
        verticalShooting = Input.GetAxis("Player 2 RJVertical");
        shootingButton = InputManager.Player2RTriggerBool();
        shieldButton = Input.GetButton("Player 2 XButton");
        timeStopButton = Input.GetButton("Player 2 YButton");
    }
}
