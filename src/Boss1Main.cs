/*
 * Drives a boss through attack phases chosen at random, plus a final chase phase triggered by
 * damage. phaseCooldown2 is the shared clock: FixedUpdate lowers it by 0.1 each step, an attack
 * phase falls back to 0 when it drops below zero, and phase 0 calls phaseChange once it passes
 * -betweenPhaseCooldown, which picks an attack and reloads the clock. OnTriggerEnter2D subtracts
 * bullet damage and advances hpPhase through four thresholds, switching to phase 6 at 20% and
 * deactivating the boss at zero. Staying inside a TimeStop trigger freezes all of FixedUpdate.
 */
using UnityEngine;

public class Boss1Main : MonoBehaviour
{
    public float hp;
    public int phase;
    public Transform shootPoint0;
    public Transform shootPoint1;
    public Transform shootPoint2;
    public Transform shootPoint3;
    public Transform shootPoint4;
    public Transform shootPoint5;
    public Transform shootPoint6;
    public Transform shootPoint7;
    public GameObject bulletPrefab;
    public float bossStartCooldown;
    float rotateSpeed;
    public float maxRotateSpeed;
    public float rotateSpeedUp;
    bool spinDirection;
    public float spinCooldown;
    float spinCooldown2;
    public float spinShootCd = 0.1f;
    float spinShootCd2;
    public float phaseCooldown;
    public float betweenPhaseCooldown;
    public float phaseCooldown2;
    public GameObject bombPrefab;
    public float bombCooldown;
    float bombCooldown2;
    int oldRandomPhase;
    public float chasingBulletCooldown;
    float chasingBulletCooldown2;
    bool leftCannon = true;
    /// <summary>
    /// Cleared while inside a TimeStop collider; Time.time keeps running meanwhile, so deadlines
    /// measured against it can expire during the freeze.
    /// </summary>
    bool timeStopNotOn = true;
    public bool active;
    public bool spawnEffect;
    public GameObject spawnEffectPrefab;
    public float shootTowardsCooldown;
    float shootTowardsCooldown2;
    public CircleCollider2D bx;
    GameObject[] players;
    public GameObject bossFrame;
    Vector3 shootFrom;
    public SpriteRenderer damageFrame;
    public SpriteRenderer damageFrame1;
    public SpriteRenderer damageFrame2;
    public SpriteRenderer damageFrame3;
    public SpriteRenderer damageFrame4;
    int hpPhase;
    float startHp;
    public GameObject destructoDiscPrefab;
    public SpinScript[] spinObjects;
    public FlashSprite[] flashSprites;
    int bombs;
    bool lastPhaseStarted;
    GameObject player;
    float chaseSpeed;
    Vector2 originalPos;
    public AudioSource audioPlayer;
    // Start is called before the first frame update
    void Start()
    {
        hp = ExtensionMethods.getEnemyHp("Boss1");
        startHp = hp;
        // Computed once here, two units lower on z than the boss; phase 1 spawns its bullets from
        // this point.
        shootFrom = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
        if (spawnEffect)
        {
            // With the 0.1 step in FixedUpdate, the spawn effect lasts 70 fixed steps before the
            // boss can be hit.
            phaseCooldown2 = 7;
            bx.enabled = false;
            spawnEffectFunction();
        }
        else
        {
            phaseCooldown2 = bossStartCooldown;
            bx.enabled = true;
        }
        originalPos = transform.position;
    }
    void FixedUpdate()
    {
        if (timeStopNotOn)
        {
            if (active)
            {
                // Phase 6 holds the clock still, so the boss never leaves its final phase.
                if(phase != 6)
                {
                    phaseCooldown2 -= 0.1f;
                }
                // End of the spawn effect: enables the collider, shows the frame and, if the
                // camera has a CameraScript, hands it the boss as its target.
                if (spawnEffect && phaseCooldown2 < 0)
                {
                    bx.enabled = true;
                    spawnEffect = false;
                    bossFrame.SetActive(true);
                    if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>() != null) {
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().bossCamera(true, this.gameObject);
                    }
                }
                // After an attack, phase 0 lets the clock run past zero by betweenPhaseCooldown
                // more before the next pick; betweenPhaseCooldown 2 adds 20 idle steps.
                if (phase == 0 && !spawnEffect)
                {
                    if (phaseCooldown2 < -betweenPhaseCooldown)
                    {
                        phaseChange();
                    }
                }
                else
                {
                    // Any attack phase, or phase 0 during the spawn effect, returns to phase 0
                    // once its clock runs out.
                    if (phaseCooldown2 < 0)
                    {
                        phase = 0;
                    }
                }
                //Cluster bullets
                if (phase == 1)
                {
                    // Volleys here are timed by Time.time, not the phase clock: one every
                    // spinShootCd seconds.
                    if (Time.time > spinShootCd2)
                    {
                        Instantiate(bulletPrefab, shootFrom, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint1;
                        Instantiate(bulletPrefab, shootFrom, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint2;
                        Instantiate(bulletPrefab, shootFrom, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint3;
                        Instantiate(bulletPrefab, shootFrom, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint0;
                        ExtensionMethods.playSfx(11, audioPlayer, 0.2f);
                        spinShootCd2 = Time.time + spinShootCd;
                    }
                    transform.Rotate(0, 0, rotateSpeed);
                    // Spin speed ramps by rotateSpeedUp per step until it passes maxRotateSpeed in
                    // the current direction, holds there for spinCooldown counted down by 0.1 per
                    // step, then ramps the other way; spinCooldown2 is refilled on each ramp step
                    // so every hold starts full.
                    if (spinDirection)
                    {
                        if (rotateSpeed > maxRotateSpeed)
                        {
                            spinCooldown2 -= 0.1f;
                            if (spinCooldown2 < 0)
                            {
                                spinDirection = false;
                            }
                        }
                        else
                        {
                            rotateSpeed += rotateSpeedUp;
                            spinCooldown2 = spinCooldown;
                        }
                    }
                    else
                    {
                        if (rotateSpeed < -maxRotateSpeed)
                        {

                            spinCooldown2 -= 0.1f;
                            if (spinCooldown2 < 0)
                            {
                                spinDirection = true;
                            }
                        }
                        else
                        {
                            rotateSpeed -= rotateSpeedUp;
                            spinCooldown2 = spinCooldown;
                        }
                    }
                }
                //Bomb bullets
                if (phase == 2 && phaseCooldown2 <= phaseCooldown - bombCooldown2)
                {
                    // A bomb is due whenever the clock is bombCooldown2 or more below
                    // phaseCooldown. With phaseCooldown 10 and bombCooldown 1 the clock starts at
                    // 10, so the first bomb goes out at once, then at 9, 8 and so on. The target
                    // is a random point within 8 units of the boss.
                    Vector3 pos = Random.insideUnitCircle * 8;
                    pos.x += transform.position.x;
                    pos.y += transform.position.y;
                    // bombs counts attempts, placed or not, and is checked before its increment,
                    // so the first attempt and every fifth after it also aim bombs at the players.
                    if (bombs % 5 == 0)
                    {
                        shootBombAtPlayers();
                    }
                    // Targets within 4.5 units are dropped without advancing bombCooldown2, so a
                    // new point is drawn on the next step.
                    if (Vector3.Distance(pos, transform.position) > 4.5f)
                    {
                        Instantiate(bombPrefab, transform.position, Quaternion.identity).GetComponent<BossBomb>().target = pos;
                        bombCooldown2 += bombCooldown;
                    }
                    bombs += 1;
                }
                //Cluster bullets AOE
                if (phase == 3)
                {
                    // The clock starts at phaseCooldown / 1.5, but volleys begin only once it
                    // reaches phaseCooldown / 3, then repeat every chasingBulletCooldown. With
                    // phaseCooldown 9 the clock starts at 6 and the first eight-bullet volley
                    // comes at 3, after 30 steps.
                    if (phaseCooldown2 <= phaseCooldown / 3 - chasingBulletCooldown2)
                    {
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint1;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint2;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint3;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint0;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint4;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint5;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint6;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint7;
                        ExtensionMethods.playSfx(10, audioPlayer);
                        chasingBulletCooldown2 += chasingBulletCooldown;
                    }
                    transform.Rotate(0, 0, rotateSpeed);
                }
                //Bombs at players
                if (phase == 4)
                {
                    if(Time.time > shootTowardsCooldown2)
                    {
                        // players is filled by phaseChange when this phase is chosen; entries
                        // destroyed since then are skipped.
                        foreach (GameObject obj in players)
                        {
                            if (obj != null)
                            {
                                Instantiate(bombPrefab, transform.position, Quaternion.identity).GetComponent<BossBomb>().target = obj.transform.position;
                            }
                        }
                        shootTowardsCooldown2 = Time.time + shootTowardsCooldown;
                    }
                }
                //Destructo discs
                if (phase == 5)
                {
                    // Runs for one step: one disc per player, then straight back to phase 0.
                    foreach (GameObject obj in players)
                    {
                        Instantiate(destructoDiscPrefab, transform.position, Quaternion.identity).GetComponent<BossDestructoDisc>().player = obj;
                    }
                    phase = 0;
                }
                //LAST PHASE
                if (phase == 6)
                {
                    // Rotation ramps toward -10 degrees per step and chase speed toward 0.05 units
                    // per step; at 0.0005 per step the chase speed needs 100 steps to reach its
                    // cap.
                    if (!lastPhaseStarted)
                    {
                        if (rotateSpeed > -10)
                        {
                            rotateSpeed -= 0.1f;
                        }
                        if (chaseSpeed < 0.05f)
                        {
                            chaseSpeed += 0.0005f;
                        }
                    }
                    if (player != null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, chaseSpeed);
                    }
                    else
                    {
                        // When the tracked player is gone, the closest object tagged Player is
                        // looked up again and the boss does not move this step.
                        player = ExtensionMethods.FindClosestTag(transform, "Player");
                    }
                    transform.Rotate(0, 0, rotateSpeed);
                    // Here chasingBulletCooldown2 holds a Time.time deadline, not a phase-clock
                    // offset, giving an eight-bullet volley every 0.5 seconds.
                    if (Time.time > chasingBulletCooldown2)
                    {
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint1;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint2;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint3;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint0;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint4;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint5;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint6;
                        Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<ClusterBullet>().shootPoint = shootPoint7;
                        ExtensionMethods.playSfx(10, audioPlayer);
                        chasingBulletCooldown2 = Time.time + 0.5f;
                    }
                    // Bombs land within 8 units of the boss's starting position, not its current
                    // one, at most once per second; points within 4.5 units are redrawn on the
                    // next step.
                    if (Time.time > bombCooldown2)
                    {
                        Vector3 pos = Random.insideUnitCircle * 8;
                        pos.x += originalPos.x;
                        pos.y += originalPos.y;
                        if (Vector3.Distance(pos, originalPos) > 4.5f)
                        {
                            Instantiate(bombPrefab, transform.position, Quaternion.identity).GetComponent<BossBomb>().target = pos;
                            bombCooldown2 = Time.time + 1;
                        }
                    }
                }
            }
        }
        
    }
    void phaseChange()
    {
        // The int overload of Random.Range excludes its upper bound, so randomPhase is 1 to 4.
        int randomPhase = Random.Range(1, 5);
        // Re-rolls until the pick differs from the previous attack; oldRandomPhase starts at 0, so
        // the first pick is always kept.
        if (oldRandomPhase == randomPhase)
        {
            phaseChange();
        }
        else
        {
            oldRandomPhase = randomPhase;
            switch (randomPhase)
            {
                case 1:
                    phase = 1;
                    rotateSpeed = 0;
                    phaseCooldown2 = phaseCooldown;
                    break;
                case 2:
                    phase = 2;
                    bombCooldown2 = 0;
                    bombs = 0;
                    phaseCooldown2 = phaseCooldown;
                    break;
                case 3:
                    phase = 3;
                    chasingBulletCooldown2 = 0;
                    rotateSpeed = 2;
                    // With phaseCooldown 9 this gives 6, or 60 steps, against 90 steps for phases
                    // 1 and 2 and 30 for phase 4.
                    phaseCooldown2 = phaseCooldown / 1.5f;
                    spawnDestructoDiscs();
                    break;
                case 4:
                    phase = 4;
                    players = ExtensionMethods.findPlayers();
                    phaseCooldown2 = phaseCooldown / 3;
                    spawnDestructoDiscs();
                    break;
                case 5:
                    phase = 5;
                    players = ExtensionMethods.findPlayers();
                    phaseCooldown2 = phaseCooldown / 5;
                    break;
            }
        }
    }
    void shootBombAtPlayers()
    {
        // Refreshes players on each call, so bombs aim at current positions.
        players = ExtensionMethods.findPlayers();
        foreach (GameObject obj in players)
        {
            if (obj != null)
            {
                Instantiate(bombPrefab, transform.position, Quaternion.identity).GetComponent<BossBomb>().target = obj.transform.position;
            }
        }
    }
    void spawnEffectFunction()
    {
        Instantiate(spawnEffectPrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1), Quaternion.identity);
    }
    void flashBoss()
    {
        foreach (FlashSprite obj in flashSprites)
        {
            obj.flash = true;
        }
    }   
    void spawnDestructoDiscs()
    {
        players = ExtensionMethods.findPlayers();
        foreach (GameObject obj in players)
        {
            // bossPos is assigned on the prefab's component before each Instantiate, not on the
            // new instance.
            destructoDiscPrefab.GetComponent<BossDestructoDisc>().bossPos = this.transform;
            Instantiate(destructoDiscPrefab, transform.position, Quaternion.identity).GetComponent<BossDestructoDisc>().player = obj;
        }
    }
    void activate(bool set)
    {
        if (set)
        {
            active = true;
        }
        else
        {
            active = false;
        }
    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            timeStopNotOn = false;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TimeStop")
        {
            timeStopNotOn = true;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "PlayerBullet")
        {
            hp -= col.GetComponent<PlayerBullet>().GetDamage();
            Destroy(col.gameObject);
            // The else-if chain advances hpPhase by at most one stage per hit. With startHp 100
            // the stages trip at 75, 50, 20 and 0 hp; a hit taking hp from 80 to 10 reaches only
            // stage 1, and the next hit moves it to stage 2.
            if (hpPhase == 0)
            {
                if (startHp * 0.75 >= hp)
                {
                    damageFrame1.color = new Color32(24, 0, 0, 255);
                    hpPhase = 1;
                    flashBoss();
                }
            }
            else if (hpPhase == 1)
            {
                if (startHp * 0.5 >= hp)
                {
                    damageFrame2.color = new Color32(24, 0, 0, 255);
                    hpPhase = 2;
                    flashBoss();
                }
            }
            else if (hpPhase == 2)
            {
                if (startHp * 0.2 >= hp)
                {
                    damageFrame3.color = new Color32(24, 0, 0, 255);
                    hpPhase = 3;
                    flashBoss();
                    // Entering the final phase: the chase target is fixed, bombs are due at once,
                    // and the huge clock value, which phase 6 never lowers, keeps phase 0 from
                    // taking over.
                    player = ExtensionMethods.FindClosestTag(transform, "Player");
                    bombCooldown2 = 0;
                    phaseCooldown2 = 10000000;
                    phase = 6;
                }
            }
            else if (hpPhase == 3)
            {
                // At zero hp the boss stops acting, its spinning parts halt and the collider is
                // disabled, so no further hits register.
                if (0 >= hp)
                {
                    damageFrame4.color = new Color32(24, 0, 0, 255);
                    hpPhase = 4;
                    active = false;
                    foreach (SpinScript obj in spinObjects)
                    {
                        obj.rotateSpeed = 0;
                    }
                    flashBoss();
                    bx.enabled = false;
                }
            }
            
        }
    }
}
