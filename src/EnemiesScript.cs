using UnityEngine;

/// <summary>
/// Enemy health with a 0.1 s spawn grace period, after which hp is reset from the shared table.
/// </summary>
public class EnemiesScript : MonoBehaviour
{
    public float hp;
    // difficultyUp's scaling, kept for the table hp that replaces hp when the grace period ends.
    [HideInInspector]
    public float hpScale = 1;

    float invincibleTime;
    bool canKill;

    public enum monsters { None, FollowingEnemy, Tank, Turret, SuicideEnemy, Boss1, DestructoDisc, Spawner };

    public monsters monsterName;

    string chosenMonster;

    // Use this for initialization
    void Start()
    {
        // Bullets are ignored during the grace period.
        invincibleTime = Time.time + 0.1f;
        chosenMonster = monsterName.ToString();
    }

    private void FixedUpdate()
    {
        if(!canKill && Time.time > invincibleTime)
        {
            canKill = true;
            if (chosenMonster != "None")
            {
                // This overwrites the inspector hp with the table value, scaled by any difficultyUp;
                // None keeps the inspector value.
                hp = Mathf.RoundToInt(ExtensionMethods.getEnemyHp(chosenMonster) * hpScale);
            }
         
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (canKill)
        {
            if (col.tag == "PlayerBullet")
            {
                // Assumes every PlayerBullet-tagged collider carries a PlayerBullet component.
                hp -= col.GetComponent<PlayerBullet>().GetDamage();
                Destroy(col.gameObject);
                if (hp <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
       
    }
}
