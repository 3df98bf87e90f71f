/*
 * Upgrade screen that spends the upgrade points held by the PlayerStats on the Data Transfer
 * object. Start fills cost and gain lists per skill, indexed by current level. It then builds a
 * row of level boxes per skill, colors the boxes already earned, and writes the costs through
 * UpdateInformation. Each Add button checks CanUpgrade against the cost at the current level. On
 * success, the matching Add*Points method pays and raises the level, UpdateInformation refreshes
 * the texts and panels, and UpdateLevel animates the newly earned box. Otherwise a
 * "Cannot_Upgrade" animation plays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeInformation : MonoBehaviour
{
    /// <summary>
    /// The PlayerStats on the same object as dt; every level and point count shown or changed here
    /// is read from and written to it.
    /// </summary>
    private PlayerStats ps;
    private DataTransfer dt;

    //Health Information
    private List<int> L_HealthCost;
    /// <summary>
    /// Cost and gain lists are parallel: entry i is the price and the gain of going from level i to
    /// i+1. Each list is indexed by the current level, so it needs an entry for every level below
    /// the matching max.
    /// </summary>
    private List<int> L_HealthUpgrade;

    //Damage Information
    private List<int> L_DamageCost;
    private List<float> L_DamageUpgrade;

    //Speed Information
    private List<int> L_SpeedCost;
    private List<float> L_SpeedUpgrade;

    //Bubble Information
    private List<int> L_BubbleCost;
    /// <summary>
    /// The Bubble Shield and System Freeze lists hold one entry each, for the level-0 unlock.
    /// </summary>
    private List<float> L_BubbleUpgrade;

    //System Freeze Information
    private List<int> L_FreezeCost;
    private List<float> L_FreezeUpgrade;

    //Dictionary
    private Dictionary<string, List<GameObject>> Leveling;

    #region Prefab
    /// <summary>
    /// Cloned by SetUpLevels for every level box after the first; its fill image color supplies the
    /// color of earned boxes.
    /// </summary>
    [Header("Prefab")]
    public GameObject GO_Prefab_Level_Box;
    #endregion

    #region Levels
    /// <summary>
    /// Each max sets both how many boxes are built and the level at which UpdateInformation
    /// switches to the maxed panel.
    /// </summary>
    [Header("Max Upgrade Level")]
    [Tooltip("Max Level Player can upgrade for Health")]
    public int Max_Health_Level;
    [Tooltip("Max Level Player can upgrade for Damage")]
    public int Max_Damage_Level;
    [Tooltip("Max Level Player can upgrade for Speed")]
    public int Max_Speed_Level;
    [Tooltip("Max Level Player can upgrade for Bubble Shield")]
    public int Max_BubbleShield_Level;
    [Tooltip("Max Level Player can upgrade for System Freeze")]
    public int Max_SystemFreeze_Level;
    #endregion

    #region Health
    [Header("Health Texts")]
    public Text T_HealthCost;
    public Text T_HealthUpgrade;
    #endregion

    #region Damage
    [Header("Damage Texts")]
    public Text T_DamageCost;
    public Text T_DamageUpgrade;
    #endregion

    #region Speed
    [Header("Speed Texts")]
    public Text T_SpeedCost;
    public Text T_SpeedUpgrade;
    #endregion

    #region Bubble Shield
    [Header("Bubble Shield Text")]
    public Text BubbleShieldUnlockCost;
    public Text BubbleShieldUnlockValue;
    public Text BubbleShieldUpgradeCost;
    public Text BubbleShieldUpgradeValue;
    #endregion

    #region System Freeze
    [Header("System Freeze Text")]
    public Text SystemFreezeUnlockCost;
    public Text SystemFreezeUnlockValue;
    public Text SystemFreezeUpgradeCost;
    public Text SystemFreezeUpgradeValue;
    #endregion

    #region Upgrade Point
    [Header("Upgrade Point Text")]
    public Text UpgradePoints;
    #endregion

    #region Maxedout
    /// <summary>
    /// Shown in place of the upgrade panel once the skill reaches its max level.
    /// </summary>
    [Header("Maxed Level GameObject")]
    public GameObject MaxHealth;
    public GameObject MaxDamage;
    public GameObject MaxSpeed;
    public GameObject MaxBubbleShield;
    public GameObject MaxSystemFreeze;
    #endregion

    #region Unlock
    /// <summary>
    /// Shown while the special skill is still at level 0.
    /// </summary>
    [Header("Unlock GameObjects (Special Skills)")]
    public GameObject UnlockBubbleShield;
    public GameObject UnlockSystemFreeze;
    #endregion

    #region Upgrades
    [Header("Upgrade GameObjects")]
    public GameObject UpgradeHealth;
    public GameObject UpgradeDamage;
    public GameObject UpgradeSpeed;
    public GameObject UpgradeBubbleShield;
    public GameObject UpgradeSystemFreeze;
    #endregion

    #region Animation
    [Header("Upgrade Point Animation")]
    public Animator upgradeAnim;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        //Setup DataTransfer and PlayerStats
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
        ps = dt.GetComponent<PlayerStats>();

        //Setup Health List
        L_HealthCost = new List<int>();
        L_HealthUpgrade = new List<int>();
        // The lists are created and filled before SetUpLevels and UpdateInformation, which index
        // into them.
        HealthInformations();

        //Setup Damage List
        L_DamageCost = new List<int>();
        L_DamageUpgrade = new List<float>();
        DamageInformations();

        //Setup Speed List
        L_SpeedCost = new List<int>();
        L_SpeedUpgrade = new List<float>();
        SpeedInformations();

        //Setup Bubble Shield List
        L_BubbleCost = new List<int>();
        L_BubbleUpgrade = new List<float>();
        BubbleInformations();

        //Setup System Freeze List
        L_FreezeCost = new List<int>();
        L_FreezeUpgrade = new List<float>();
        SystemFreezeInformations();

        //Setup Levels
        Leveling = new Dictionary<string, List<GameObject>>();
        // Leveling must exist before SetUpLevels adds to it, and UpdateLevel reads it later.
        SetUpLevels();

        //Get Information from p.s
        UpdateInformation();

    }

    #region Setup
    private void SetUpLevels()
    {
        // The prefab's fill color, with alpha forced to 1, becomes the color of earned boxes;
        // unearned boxes are left as they are.
        Color color = GO_Prefab_Level_Box.transform.GetChild(0).GetChild(0).GetComponent<Image>().color;
        color.a = 1;

        //Health
        List<GameObject> Level_Health = new List<GameObject>();
        // The first box already sits in the scene, and Max_Health_Level - 1 clones are added
        // beside it, giving Max_Health_Level boxes. The child-index path fixes which row each
        // skill uses, so reordering the UI hierarchy changes which row is filled.
        Level_Health.Add(this.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject);
        for (int i = 0; i < Max_Health_Level - 1; i++)
        {
            GameObject Box = Instantiate(GO_Prefab_Level_Box, this.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0));
            Level_Health.Add(Box);
        }
        // These keys must match the strings UpdateLevel checks.
        Leveling.Add("Health", Level_Health);

        //Damage
        List<GameObject> Level_Damage = new List<GameObject>();
        Level_Damage.Add(this.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetChild(0).gameObject);
        for (int i = 0; i < Max_Damage_Level - 1; i++)
        {
            GameObject Box = Instantiate(GO_Prefab_Level_Box, this.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetChild(0));
            Level_Damage.Add(Box);
        }
        Leveling.Add("Damage", Level_Damage);

        //Speed
        List<GameObject> Level_Speed = new List<GameObject>();
        Level_Speed.Add(this.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetChild(0).gameObject);
        for (int i = 0; i < Max_Speed_Level - 1; i++)
        {
            GameObject Box = Instantiate(GO_Prefab_Level_Box, this.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0));
            Level_Speed.Add(Box);
        }
        Leveling.Add("Speed", Level_Speed);

        //Bubble Shield
        List<GameObject> Level_BubbleShield = new List<GameObject>();
        // Special skills sit under the second child of this transform, and core stats under the
        // first.
        Level_BubbleShield.Add(this.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject);
        for (int i = 0; i < Max_BubbleShield_Level - 1; i++)
        {
            GameObject Box = Instantiate(GO_Prefab_Level_Box, this.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0));
            Level_BubbleShield.Add(Box);
        }
        Leveling.Add("Bubble Shield", Level_BubbleShield);

        //System Freeze
        List<GameObject> Level_SystemFreeze = new List<GameObject>();
        Level_SystemFreeze.Add(this.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetChild(0).gameObject);
        for (int i = 0; i < Max_SystemFreeze_Level - 1; i++)
        {
            GameObject Box = Instantiate(GO_Prefab_Level_Box, this.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(1).GetChild(0));
            Level_SystemFreeze.Add(Box);
        }
        Leveling.Add("System Freeze", Level_SystemFreeze);

        //Setup UI
        //Health
        Transform LevelBox = this.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0);
        // Boxes whose index is below the current level get the earned color. For health level 2
        // with three boxes, boxes 0 and 1 are filled and box 2 is left.
        for (int i = 0; i < LevelBox.childCount; i++)
        {
            if (i < ps.GetHealthLevel())
            {
                LevelBox.GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().color = color;
            }
        }

        //Damage
        LevelBox = this.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetChild(0);
        for (int i = 0; i < LevelBox.childCount; i++)
        {
            if (i < ps.GetDamageLevel())
            {
                LevelBox.GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().color = color;
            }
        }

        //Speed
        LevelBox = this.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0);
        for (int i = 0; i < LevelBox.childCount; i++)
        {
            if (i < ps.GetSpeedLevel())
            {
                LevelBox.GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().color = color;
            }
        }

        //Bubble Shield
        LevelBox = this.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0);
        for (int i = 0; i < LevelBox.childCount; i++)
        {
            if (i < ps.GetBubbleShieldLevel())
            {
                LevelBox.GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().color = color;
            }
        }

        //System Freeze
        LevelBox = this.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(1).GetChild(0);
        for (int i = 0; i < LevelBox.childCount; i++)
        {
            if (i < ps.GetSystemFreezeLevel())
            {
                LevelBox.GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().color = color;
            }
        }


    }

    private void HealthInformations()
    {
        // Health has three levels costing 1, 2 and 3 points, each adding 1.
        L_HealthCost.Add(1);
        L_HealthUpgrade.Add(1);

        L_HealthCost.Add(2);
        L_HealthUpgrade.Add(1);

        L_HealthCost.Add(3);
        L_HealthUpgrade.Add(1);
    }

    private void DamageInformations()
    {
        L_DamageCost.Add(1);
        // Damage gains are fractions that UpdateInformation shows as percentages: 25%, 50%, then
        // 100%.
        L_DamageUpgrade.Add(0.25f);

        L_DamageCost.Add(2);
        L_DamageUpgrade.Add(0.5f);

        L_DamageCost.Add(3);
        L_DamageUpgrade.Add(1);
    }

    private void SpeedInformations()
    {
        L_SpeedCost.Add(1);
        // Speed gains 0.1, 0.2 and 0.4 at costs 1, 2 and 3.
        L_SpeedUpgrade.Add(0.1f);

        L_SpeedCost.Add(2);
        L_SpeedUpgrade.Add(0.2f);

        L_SpeedCost.Add(3);
        L_SpeedUpgrade.Add(0.4f);
    }
    private void BubbleInformations()
    {
        // The unlock costs 2 and shows "+2".
        L_BubbleCost.Add(2);
        L_BubbleUpgrade.Add(2);
    }
    private void SystemFreezeInformations()
    {
        // The unlock costs 2 and shows "+1".
        L_FreezeCost.Add(2);
        L_FreezeUpgrade.Add(1);
    }
    #endregion

    #region Add Button
    public void AddHealth()
    {
        // The cost is looked up at the current level, before it is raised.
        int index = ps.GetHealthLevel();
        if (CanUpgrade(L_HealthCost[index]))
        {
            // Order matters: the level is raised first, so UpdateInformation shows the next step
            // and UpdateLevel can use level - 1 as the box just earned.
            AddHealthPoints();
            UpdateInformation();
            UpdateLevel("Health");
        }
        else
        {
            // The Animator is enabled on the first failure, and Play with normalized time 0
            // restarts the clip on each repeated failure.
            if(!upgradeAnim.enabled)
            {
                upgradeAnim.enabled = true;
            }
            upgradeAnim.Play("Cannot_Upgrade", 0, 0);
        }
    }

    public void AddDamage()
    {
        // Same flow as AddHealth, reading the level through the DamageLevel property.
        if (CanUpgrade(L_DamageCost[ps.DamageLevel]))
        {
            AddDamagePoints();
            UpdateInformation();
            UpdateLevel("Damage");
        }
        else
        {
            if (!upgradeAnim.enabled)
            {
                upgradeAnim.enabled = true;
            }
            upgradeAnim.Play("Cannot_Upgrade", 0, 0);
        }
    }

    public void AddSpeed()
    {
        if (CanUpgrade(L_SpeedCost[ps.SpeedLevel]))
        {
            AddSpeedPoints();
            UpdateInformation();
            UpdateLevel("Speed");
        }
        else
        {
            if (!upgradeAnim.enabled)
            {
                upgradeAnim.enabled = true;
            }
            upgradeAnim.Play("Cannot_Upgrade", 0, 0);
        }
    }
    public void AddBubbleShield()
    {
        if (CanUpgrade(L_BubbleCost[ps.BubbleShieldLevel]))
        {
            AddBubbleShieldPoints();
            UpdateInformation();
            UpdateLevel("Bubble Shield");
        }
        else
        {
            if (!upgradeAnim.enabled)
            {
                upgradeAnim.enabled = true;
            }
            upgradeAnim.Play("Cannot_Upgrade", 0, 0);
        }
    }
    public void AddSystemFreeze()
    {
        if (CanUpgrade(L_FreezeCost[ps.SystemFreezeLevel]))
        {
            AddSystemFreezePoints();
           UpdateInformation();
            UpdateLevel("System Freeze");
        }
        else
        {
            if (!upgradeAnim.enabled)
            {
                upgradeAnim.enabled = true;
            }
            upgradeAnim.Play("Cannot_Upgrade", 0, 0);
        }
    }
    #endregion

    #region UpdateInformation
    /// <summary>
    /// Rewrites each skill's texts from the current levels. At max it hides the upgrade panel and
    /// shows the maxed one; otherwise it shows the cost and gain at the current level index.
    /// </summary>
    private void UpdateInformation()
    {
        //Health
        if (ps.HealthLevel == Max_Health_Level)
        {
            UpgradeHealth.SetActive(false);
            MaxHealth.SetActive(true);
        }
        else
        {
            // Indexing at HealthLevel needs the level to be below the list size. This holds while
            // the level is below Max_Health_Level and that max is at most three.
            T_HealthCost.text = L_HealthCost[ps.HealthLevel].ToString();
            T_HealthUpgrade.text = L_HealthUpgrade[ps.HealthLevel].ToString();
        }

        //Damage
        if (ps.DamageLevel == Max_Damage_Level)
        {
            UpgradeDamage.SetActive(false);
            MaxDamage.SetActive(true);
        }
        else
        {
            T_DamageCost.text = L_DamageCost[ps.DamageLevel].ToString();
            // Example: DamageLevel 1 gives 0.5 * 100, shown as "50%".
            T_DamageUpgrade.text = (L_DamageUpgrade[ps.DamageLevel] * 100).ToString() + "%";
        }

        //Speed
        if (ps.SpeedLevel == Max_Speed_Level)
        {
            UpgradeSpeed.SetActive(false);
            MaxSpeed.SetActive(true);
        }
        else
        {
            T_SpeedCost.text = L_SpeedCost[ps.SpeedLevel].ToString();
            T_SpeedUpgrade.text = (L_SpeedUpgrade[ps.SpeedLevel] * 100).ToString() + "%";
        }

        //Bubble Shield
        if (ps.BubbleShieldLevel == 0)
        {
            // Level 0 means not unlocked yet, so the unlock panel is shown with the level-0 cost
            // and value.
            UnlockBubbleShield.SetActive(true);
            BubbleShieldUnlockCost.text = L_BubbleCost[ps.BubbleShieldLevel].ToString();
            BubbleShieldUnlockValue.text = "+" + L_BubbleUpgrade[ps.BubbleShieldLevel].ToString();
        }
        else if (ps.BubbleShieldLevel == Max_BubbleShield_Level)
        {
            UnlockBubbleShield.SetActive(false);
            UpgradeBubbleShield.SetActive(false);
            MaxBubbleShield.SetActive(true);
        }
        else
        {
            // After the first purchase, the unlock panel is swapped for the upgrade panel once;
            // later calls find it inactive and only refresh the texts.
            if(UnlockBubbleShield.active)
            {
                UnlockBubbleShield.SetActive(false);
                UpgradeBubbleShield.SetActive(true);
            }

            //Change Information Accordingly
            BubbleShieldUpgradeCost.text = L_BubbleCost[ps.BubbleShieldLevel].ToString();
            BubbleShieldUpgradeValue.text = "+" + L_BubbleUpgrade[ps.BubbleShieldLevel].ToString();
        }

        //System Freeze
        if (ps.SystemFreezeLevel == 0)
        {
            // System Freeze follows the same unlock, maxed and upgrade steps as Bubble Shield.
            UnlockSystemFreeze.SetActive(true);
            SystemFreezeUnlockCost.text = L_FreezeCost[ps.SystemFreezeLevel].ToString();
            SystemFreezeUnlockValue.text = "+" + L_FreezeUpgrade[ps.SystemFreezeLevel].ToString();
        }
        else if (ps.SystemFreezeLevel == Max_SystemFreeze_Level)
        {
            UnlockSystemFreeze.SetActive(false);
            UpgradeSystemFreeze.SetActive(false);
            MaxSystemFreeze.SetActive(true);
        }
        else
        {
            if (UnlockSystemFreeze.active)
            {
                UnlockSystemFreeze.SetActive(false);
                UpgradeSystemFreeze.SetActive(true);
            }

            //Change Information Accordingly
            SystemFreezeUpgradeCost.text = L_FreezeCost[ps.SystemFreezeLevel].ToString();
            SystemFreezeUpgradeValue.text = "+" + L_FreezeUpgrade[ps.SystemFreezeLevel].ToString();
        }

        //Points
        UpgradePoints.text = ps.GetUpgradablePoints().ToString();
    }

    /// <summary>
    /// Called right after a level rise, when level - 1 is the index of the box just earned;
    /// enabling its Animator starts that box's animation. An unknown name only logs "Error".
    /// </summary>
    private void UpdateLevel(string attribute)
    {
        if(attribute == "Health")
        {
            Leveling[attribute][ps.HealthLevel - 1].GetComponent<Animator>().enabled = true;
        }
        else if(attribute == "Damage")
        {
            Leveling[attribute][ps.DamageLevel - 1].GetComponent<Animator>().enabled = true;
        }
        else if(attribute == "Speed")
        {
            Leveling[attribute][ps.SpeedLevel - 1].GetComponent<Animator>().enabled = true;
        }
        else if(attribute == "Bubble Shield")
        {
            Leveling[attribute][ps.BubbleShieldLevel - 1].GetComponent<Animator>().enabled = true;
        }
        else if(attribute == "System Freeze")
        {
            Leveling[attribute][ps.SystemFreezeLevel - 1].GetComponent<Animator>().enabled = true;
        }
        else
        {
            Debug.Log("Error");
        }
    }
    #endregion

    /// <summary>
    /// Compares remaining points to a cost, and equal points are enough: 2 points buy a step
    /// costing 2.
    /// </summary>
    public bool CanUpgrade(int upgradecost)
    {
        return ps.GetUpgradablePoints() >= upgradecost;
    }

    #region AddPoints
    /// <summary>
    /// Pays the cost of the current level before raising it, so the price matches the step that was
    /// shown. Example: level 1 with 5 points costs 2, leaving 3 points at level 2. These methods do
    /// not check points themselves; the Add* handlers call CanUpgrade first.
    /// </summary>
    public void AddHealthPoints()
    {
        ps.UpgradePoints -= L_HealthCost[ps.HealthLevel];
        ps.HealthLevel++;
        // UpdatePlayerStats is called after both changes, so it sees the new level and point
        // count.
        ps.UpdatePlayerStats();
    }
    public void AddDamagePoints()
    {
        ps.UpgradePoints -= L_DamageCost[ps.DamageLevel];
        ps.DamageLevel++;
        ps.UpdatePlayerStats();
    }
    public void AddSpeedPoints()
    {
        ps.UpgradePoints -= L_SpeedCost[ps.SpeedLevel];
        ps.SpeedLevel++;
        ps.UpdatePlayerStats();
    }

    public void AddBubbleShieldPoints()
    {
        // With one list entry, this reads index 0 when unlocking from level 0.
        ps.UpgradePoints -= L_BubbleCost[ps.BubbleShieldLevel];
        ps.BubbleShieldLevel++;
        ps.UpdatePlayerStats();
    }

    public void AddSystemFreezePoints()
    {
        ps.UpgradePoints -= L_FreezeCost[ps.SystemFreezeLevel];
        ps.SystemFreezeLevel++;
        ps.UpdatePlayerStats();
    }
    #endregion

}
