/*
 * Builds the shop UI by hand and checks that UpgradeInformation spends upgrade points, raises
 * levels and updates its texts and level boxes. Shop makes a Level Box prefab and two lists: a
 * Stats list with Health, Damage and Speed, and a Skills list with Bubble Shield and System
 * Freeze. Each row gets a Label and a Holder/Boxes parent holding one box copy, and Fill supplies
 * the script's other object and text fields. The constructor's DataTransfer gives the PlayerStats
 * the shop uses, so tests set levels and points on it before calling Shop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Stage
{
    /// <summary>
    /// The PlayerStats the shop reads and writes, so each purchase shows up here.
    /// </summary>
    readonly PlayerStats stats;

    public ShopTests() : base("Computer_Menu_Scene")
    {
        stats = Build.DataTransfer(3, 1).GetPlayerStats();
    }

    UpgradeInformation Shop(int maxLevel = 3)
    {
        // The disabled Animator lets a test see which box a purchase animates. The Fill alpha 0.3
        // is what an unowned level keeps, while an owned one shows 1.
        GameObject box = Build.Object("Level Box", prefab: true);
        box.Add<Animator>(a => a.enabled = false);
        Build.Object("Fill", parent: Build.Object("Frame", parent: box)).Add<Image>(i => i.color = new Color(0, 1, 0, 0.3f));
        GameObject shopObject = Build.Object("Shop");
        foreach ((string list, string[] entries) in new[] { ("Stats", new[] { "Health", "Damage", "Speed" }), ("Skills", new[] { "Bubble Shield", "System Freeze" }) })
        {
            GameObject entryList = Build.Object(list + " List", parent: Build.Object(list, parent: shopObject));
            foreach (string entry in entries)
            {
                GameObject row = Build.Object(entry, parent: entryList);
                Build.Object("Label", parent: row);
                // Only one box is placed here; after the shop starts, the Health row holds
                // maxLevel boxes (3 by default).
                Object.Instantiate(box, Build.Object("Boxes", parent: Build.Object("Holder", parent: row)).transform);
            }
        }
        UpgradeInformation shop = shopObject.Add<UpgradeInformation>(u =>
        {
            u.GO_Prefab_Level_Box = box;
            // Stats can rise to maxLevel, and each skill has a single level that unlocks it.
            u.Max_Health_Level = u.Max_Damage_Level = u.Max_Speed_Level = maxLevel;
            u.Max_BubbleShield_Level = u.Max_SystemFreeze_Level = 1;
            u.upgradeAnim = Build.Object("Points Animation", parent: shopObject).Add<Animator>(a => a.enabled = false);
        });
        Fill(shop, shopObject);
        // The Max and Unlock markers start hidden so a test sees only the ones the shop turns on.
        foreach (GameObject max in new[] { shop.MaxHealth, shop.MaxDamage, shop.MaxSpeed, shop.MaxBubbleShield, shop.MaxSystemFreeze, shop.UnlockBubbleShield, shop.UnlockSystemFreeze })
        {
            max.SetActive(false);
        }
        shopObject.Activate();
        Host.Step();
        return shop;
    }

    /// <summary>
    /// Path from the shop: list (0 Stats, 1 Skills), then its List child, then the row, then Holder
    /// (child 1, after Label), then Boxes.
    /// </summary>
    static Transform Boxes(UpgradeInformation shop, int list, int entry) => shop.transform.GetChild(list).GetChild(0).GetChild(entry).GetChild(1).GetChild(0);

    /// <summary>
    /// Alpha of each box's Frame/Fill image, in box order.
    /// </summary>
    static float[] Fills(Transform boxes) => boxes.Cast<Transform>().Select(b => b.GetChild(0).GetChild(0).GetComponent<Image>().color.a).ToArray();

    [Fact]
    public void BuyingHealthSpendsItsCostRaisesTheLevelAndShowsTheNextCost()
    {
        stats.UpgradePoints = 3;
        UpgradeInformation shop = Shop();
        Assert.Equal(3, Boxes(shop, 0, 0).childCount);
        Assert.Equal("1", shop.T_HealthCost.text);
        Assert.Equal("3", shop.UpgradePoints.text);
        shop.AddHealth();
        Assert.Equal(1, stats.HealthLevel);
        Assert.Equal(3, stats.GetHealth());
        Assert.Equal(2, stats.UpgradePoints);
        Assert.Equal("2", shop.T_HealthCost.text);
        Assert.Equal("2", shop.UpgradePoints.text);
        Assert.True(Boxes(shop, 0, 0).GetChild(0).GetComponent<Animator>().enabled);
        Assert.False(Boxes(shop, 0, 0).GetChild(1).GetComponent<Animator>().enabled);
    }

    [Fact]
    public void OwnedLevelsAreFilledDamageShowsItsGainAsAPercentAndTooFewPointsChangeNothing()
    {
        stats.DamageLevel = 1;
        stats.UpdatePlayerStats();
        stats.UpgradePoints = 1;
        UpgradeInformation shop = Shop();
        Assert.Equal(new[] { 1, 0.3f, 0.3f }, Fills(Boxes(shop, 0, 1)));
        Assert.Equal("50%", shop.T_DamageUpgrade.text);
        Assert.Equal("10%", shop.T_SpeedUpgrade.text);
        shop.AddDamage();
        Assert.Equal("Cannot_Upgrade", shop.upgradeAnim.state);
        Assert.True(shop.upgradeAnim.enabled);
        Assert.Equal(1, stats.DamageLevel);
        Assert.Equal(1.25f, stats.GetDamage());
        Assert.Equal(1, stats.UpgradePoints);
        shop.AddSpeed();
        Assert.Equal(6.6f, stats.Speed);
        Assert.Equal("20%", shop.T_SpeedUpgrade.text);
    }

    [Fact]
    public void AMaxedStatShowsMaxAndTheSkillsUnlockTheirUses()
    {
        stats.UpgradePoints = 5;
        UpgradeInformation shop = Shop(maxLevel: 1);
        Assert.True(shop.UnlockBubbleShield.activeSelf);
        Assert.Equal("2", shop.BubbleShieldUnlockCost.text);
        shop.AddHealth();
        Assert.True(shop.MaxHealth.activeSelf);
        Assert.False(shop.UpgradeHealth.activeSelf);
        shop.AddBubbleShield();
        Assert.Equal(2, stats.BubbleShieldUses);
        Assert.True(shop.MaxBubbleShield.activeSelf);
        Assert.False(shop.UnlockBubbleShield.activeSelf);
        shop.AddSystemFreeze();
        Assert.Equal(1, stats.SystemFreezeUses);
        Assert.Equal(0, stats.UpgradePoints);
    }
}
