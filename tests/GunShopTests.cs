using UnityEngine;
using static InProcess;

/// <summary>The gun shop: tabs, buy, equip, ammo, upgrades, Try and Back.</summary>
public class GunShopTests
{
    static void Tap(string name) { UICamera.Tap(GameObject.Find(name)); Frames(1f / 30); }

    // A save: cash, 100 coins, the equipped index of each tab, store rows ("|" a tab, ";" a row).
    static HostRun Saved(int cash, string equipment = "15,0,0,0", string equipments = "")
    {
        var run = new HostRun();
        run.Seed(("PlayerInfo", cash + ",100," + equipment + ",3,0,0,0,0"), ("Equipments", equipments));
        return run;
    }

    static string[] Row(HostRun r, int tab, int i) => r.Saved("StoreData_Equipments").Split('|')[tab].Split(';')[i].Split(',');
    static string[] Info(HostRun r) => r.Saved("StoreData_PlayerInfo").Split(',');

    [Fact]
    public void TheFourTabsListTheirItemsAndOpenOnTheEquippedOne()
    {
        using var run = new HostRun();
        string[] screens = run.Play("GunShop", "wait 1", "screen", "tap TabSecondary", "screen", "tap TabEquipment", "screen",
            "tap TabCharacter", "screen").Split("screen of GunShop:");
        Assert.Contains("label ItemName: Service Rifle", screens[1]);
        Assert.Contains("label ItemName: Service Pistol", screens[2]);
        Assert.Contains("label ItemName: Frag Grenade", screens[3]);
        Assert.Contains("button Ranger", screens[4]);
        Assert.Contains("sprite Name: property_hp", screens[4]);
    }

    [Fact]
    public void BuyingIntoAnEmptySlotChargesEquipsAndSaves()
    {
        using var run = Saved(5000, "15,0,-1,0", "||0,0");
        run.Play("GunShop", "wait 1", "tap TabEquipment", "tap Flashbang", "tap BuyButton", "wait 3");
        Assert.Equal("3500", Info(run)[0]);
        Assert.Equal("1", Info(run)[4]);
        Assert.Equal("2", Row(run, 2, 1)[1]);
    }

    [Fact]
    public void TooLittleCashGrantsNothing()
    {
        using var run = Saved(1000);
        string output = run.Play("GunShop", "wait 1", "tap TabSecondary", "tap Revolver", "screen", "tap BuyButton", "wait 3", "tap Back", "wait 2");
        Assert.Contains("button BuyButton (disabled)", output);
        Assert.Contains("tap ignored: BuyButton", output);
        Assert.Equal("1000", Info(run)[0]);
        Assert.Equal("0", Row(run, 1, 1)[1]);
    }

    [Fact]
    public void AnOwnedItemIsEquippedAndKept()
    {
        using var run = Saved(0, equipments: "|0,2;1,1");
        run.Play("GunShop", "wait 1", "tap TabSecondary", "tap Revolver", "tap BuyButton", "tap Back", "wait 2");
        Assert.Equal("1", Info(run)[3]);
        Assert.Equal("2", Row(run, 1, 1)[1]);
        Assert.Equal("1", Row(run, 1, 0)[1]);
    }

    [Fact]
    public void BuyingAmmoAddsASupplyForItsPrice()
    {
        using var run = Saved(1000);
        string output = run.Play("GunShop", "wait 1", "screen", "tap BuyAmmo", "screen", "tap Back", "wait 2");
        Assert.Contains("label Ammo: 150/300", output);
        Assert.Equal("700", Info(run)[0]);
        Assert.Equal("150", Row(run, 0, 15)[2]);
    }

    [Fact]
    public void EachUpgradeAndModuleIsPaidShownAndKeptAndDamageStopsAtItsTop()
    {
        using var run = Saved(50000);
        string output = run.Play("GunShop", "wait 1", "tap TryButton", "tap UpgradeButton", "tap UpgradeButton", "tap UpgradeButton", "screen",
            "tap UpgradeButton", "tap Button5", "tap UpgradeButton", "tap Button2", "tap UpgradeButton", "tap Button4", "tap UpgradeButton",
            "tap Button3", "tap UpgradeButton", "tap Button6", "tap UpgradeButton", "tap Button7", "tap UpgradeButton", "tap Back");
        Assert.Contains("label MaxLevel: MAX\n  button UpgradeButton (disabled)", output);
        Assert.Contains("tap ignored: UpgradeButton", output);
        Assert.Equal("44400", Info(run)[0]);
        // damage, magazine, muffler, reload, fire rate, scope, grenade
        Assert.Equal(new[] { "3", "2", "2", "1", "1", "2", "2" }, Row(run, 0, 15).Skip(3));

        string restart = run.Play("GunShop", "wait 1", "tap TryButton", "screen");
        Assert.Equal(6, restart.Split("sprite upgrade_star: upgrade_star_1").Length - 1);
        Assert.Contains("sprite upgrade_star: upgrade_star_3", restart);
        Assert.Contains("label Value: 160", restart);
    }

    [Fact]
    public void AnUpgradeIsKeptWhenThePlayerClosesInTheShop()
    {
        using var run = Saved(5000);
        run.Play("GunShop", "wait 1", "tap TryButton", "tap UpgradeButton");
        Assert.Equal("4600", Info(run)[0]);
    }

    [Fact]
    public void AnOwnedScopeIsRemovedAndFittedAgainForFree()
    {
        using var run = Saved(5000);
        run.Play("GunShop", "wait 1", "tap TryButton", "tap Button6", "tap UpgradeButton", "tap UpgradeButton", "tap Back");
        Assert.Equal("4200", Info(run)[0]);
        Assert.Equal("1", Row(run, 0, 15)[8]);
        run.Play("GunShop", "wait 1", "tap TryButton", "tap Button6", "tap UpgradeButton", "tap Back");
        Assert.Equal("4200", Info(run)[0]);
        Assert.Equal("2", Row(run, 0, 15)[8]);
    }

    [Fact]
    public void TryPlaysTheTriedGunInTheTrainingLevelAndLeadsBackToTheShopOnIt()
    {
        using var run = new HostRun();
        string output = run.Play("GunShop", new[] { "wait 1", "tap Bolt Sniper", "tap TryButton", "wait 3" }
            .Concat(HostRun.Start).Concat(new[] { "wait 2", "tap ButtonFire", "wait 1", "tap ButtonPause", "tap ButtonExit", "wait 5", "tap ButtonLevelSelect", "wait 3", "screen" }).ToArray());
        string[] scenes = output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("scene: ")).ToArray();
        Assert.Equal(new[] { "scene: GunShop", "scene: Level_0_0", "scene: GunShop" }, scenes);
        // The Bolt Sniper (row 3) in hand with its own ammo, not the equipped Service Rifle (row 15),
        // whose 90 rounds stay as they were.
        Assert.Contains("equip_idx[0]: 3 ,", output);
        Assert.Contains("bullet = 5/15", output);
        Assert.Equal("90", Row(run, 0, 15)[2]);
        Assert.Contains("label ItemName: Bolt Sniper", output);
    }

    [Fact]
    public void BackLeavesTheUpgradePageThenTheShop()
    {
        using var run = new HostRun();
        string output = run.Play("GunShop", "wait 1", "tap TryButton", "key Escape", "screen", "key Escape", "wait 2");
        Assert.Contains("label ItemName: Service Rifle", output);
        Assert.Contains("scene: GameLevelSelect", output);
    }

    [Fact]
    public void FromAGameTheShopOpensTheUpgradePageAndGoesBackToTheLevel()
    {
        ConstInstance.setLevelIndex(new Vector2(1, 2));
        ConstInstance.openStorefromGame = ConstInstance.openUpgradingPage = true;
        ConstInstance.GunShopUpgradeTabIndex = 1;
        (EngineLoop.SceneBuilder, EngineLoop.LevelNames) = (Scenes.Build, Scenes.Names);
        EngineLoop.Start("GunShop");
        Frames(1);
        Assert.Equal("Service Pistol", GameObject.Find("WeaponName").GetComponent<UILabel>().text);
        Tap("Back"); Tap("Back");
        Frames(2);
        Assert.Equal("Level_1_2", Application.loadedLevelName);
        ConstInstance.openStorefromGame = false;
        ConstInstance.setLevelIndex(Vector2.zero);
    }
}
