/*
 * Holds the player's stat values and their upgrade levels, exposed both as properties and as
 * matching Set/Get methods that read and write the same fields. UpdatePlayerStats turns the
 * current levels into stat values through fixed tables, so callers set levels first and then call
 * it to refresh health, damage, speed and ability uses. Until it runs, every stat stays at its
 * default of zero.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    private DataTransfer dt;
    float health;
    float damage;
    float speed;
    float bubbleshieldUses;
    float systemfreezeUses;

    /// <summary>
    /// Levels start at zero, which UpdatePlayerStats maps to the base values; the tables cover 0 to
    /// 3 for health, damage and speed and 0 to 1 for the two abilities.
    /// </summary>
    int healthLevel = 0;
    int damageLevel = 0;
    int speedLevel = 0;
    int bubbleshieldLevel = 0;
    int systemfreezeLevel = 0;

    int upgradablePoints = 0;

    // Start is called before the first frame update
    void Start()
    {
        dt = GetComponent<DataTransfer>();
    }

    /// <summary>
    /// Each property and the Set/Get method pair below it touch the same backing field, so a write
    /// through either is seen by both; no setter checks ranges.
    /// </summary>
    public float Health { get => health; set => health = value; }
    public float Damage { get => damage; set => damage = value; }
    public float Speed { get => speed; set => speed = value; }
    public float BubbleShieldUses { get => bubbleshieldUses; set => bubbleshieldUses = value; }
    public float SystemFreezeUses { get => systemfreezeUses; set => systemfreezeUses = value; }
    public int HealthLevel { get => healthLevel; set => healthLevel = value; }
    public int DamageLevel { get => damageLevel; set => damageLevel = value; }
    public int SpeedLevel { get => speedLevel; set => speedLevel = value; }
    public int BubbleShieldLevel { get => bubbleshieldLevel; set => bubbleshieldLevel = value; }
    public int SystemFreezeLevel { get => systemfreezeLevel; set => systemfreezeLevel = value; }
    public int UpgradePoints { get => upgradablePoints; set => upgradablePoints = value; }

    public void SetHealth(float newhealth)
    {
        health = newhealth;
    }

    public void SetDamage(float newdamage)
    {
        damage = newdamage;
    }

    public void SetSpeed(float newspeed)
    {
        speed = newspeed;
    }

    /// <summary>
    /// Stores into bubbleshieldUses, the field behind BubbleShieldUses, so the two stay in step.
    /// </summary>
    public void SetBubbleShieldTime(float newtime)
    {
        bubbleshieldUses = newtime;
    }

    public void SetSystemFreezeTime(float newtime)
    {
        systemfreezeUses = newtime;
    }

    public void SetHealthLevel(int health_level)
    {
        healthLevel = health_level;
    }

    public void SetDamageLevel(int damage_level)
    {
        damageLevel = damage_level;
    }

    public void SetSpeedLevel(int speed_level)
    {
        speedLevel = speed_level;
    }

    public void SetBubbleShieldLevel(int bubbleshield_level)
    {
        bubbleshieldLevel = bubbleshield_level;
    }

    public void SetSystemFreezeLevel(int systemfreeze_level)
    {
        systemfreezeLevel = systemfreeze_level;
    }
    public void SetUpgradePoint(int newupgradeblepoint)
    {
        upgradablePoints = newupgradeblepoint;
    }

    public float GetHealth()
    {
        return health;
    }

    public float GetDamage()
    {
        return damage;
    }

    public float GetSpeed()
    {
        return speed;
    }

    public float GetBubbleShieldTime()
    {
        return bubbleshieldUses;
    }

    public float GetSystemFreezeTime()
    {
        return systemfreezeUses;
    }

    public int GetHealthLevel()
    {
        return healthLevel;
    }

    public int GetDamageLevel()
    {
        return damageLevel;
    }

    public int GetSpeedLevel()
    {
        return speedLevel;
    }

    public int GetBubbleShieldLevel()
    {
        return bubbleshieldLevel;
    }

    public int GetSystemFreezeLevel()
    {
        return systemfreezeLevel;
    }

    public int GetUpgradablePoints()
    {
        return upgradablePoints;
    }

    /// <summary>
    /// Recomputes each stat from its level; a level with no case, such as 4 or -1, hits default and
    /// leaves that stat at whatever it held before.
    /// </summary>
    public void UpdatePlayerStats()
    {
        switch (HealthLevel)
        {
            case 0:
                Health = 2;
                break;
            case 1:
                Health = 3;
                break;
            case 2:
                Health = 4;
                break;
            case 3:
                Health = 5;
                break;

            default:
                break;
        }

        // Damage grows by a quarter per level up to level 2, then jumps by a half: level 2 gives
        // 1.5 and level 3 gives 2.
        switch (DamageLevel)
        {
            case 0:
                Damage = 1;
                break;
            case 1:
                Damage = 1.25f;
                break;
            case 2:
                Damage = 1.5f;
                break;
            case 3:
                Damage = 2;
                break;

            default:
                break;
        }

        // Speed steps are 0.6, 0.6 and then 1.2, so level 3 gives 8.4 rather than 7.8.
        switch (SpeedLevel)
        {
            case 0:
                Speed = 6;
                break;
            case 1:
                Speed = 6.6f;
                break;
            case 2:
                Speed = 7.2f;
                break;
            case 3:
                Speed = 8.4f;
                break;

            default:
                break;
        }

        // Only levels 0 and 1 exist for the abilities: level 1 grants 2 bubble shield uses and,
        // below, 1 system freeze use.
        switch(BubbleShieldLevel)
        {
            case 0:
                BubbleShieldUses = 0;
                break;
            case 1:
                BubbleShieldUses = 2;
                break;

            default:
                break;
        }

        switch (SystemFreezeLevel)
        {
            case 0:
                SystemFreezeUses = 0;
                break;
            case 1:
                SystemFreezeUses = 1;
                break;

            default:
                break;
        }
    }
}
