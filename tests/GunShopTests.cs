using UnityEngine;

/// <summary>The gun shop: tabs, buy, equip, ammo, upgrades, Try and Back.</summary>
public class GunShopTests
{
    // In-process runs: a data folder of their own unless another class named one.
    static GunShopTests()
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("gun-shop-").FullName);
    }

    static void Open(string scene)
    {
        (EngineLoop.SceneBuilder, EngineLoop.LevelNames) = (Scenes.Build, Scenes.Names);
        EngineLoop.Start(scene);
        Frames(30);
    }

    static void Frames(int count) { for (int i = 0; i < count; i++) EngineLoop.Frame(1f / 30f); }

    static void Tap(string name) { UICamera.Tap(GameObject.Find(name)); Frames(1); }

    // A save: cash, 100 coins, the equipped index of each tab, store rows ("|" a tab, ";" a row).
    static HostRun Saved(int cash, string equipment = "15,0,0,0", string equipments = "")
    {
        var run = new HostRun();
        File.AppendAllLines(Path.Combine(run.DataDir, "PlayerPrefs.txt"), new[] {
            "StoreData_PlayerInfo\t" + Uri.EscapeDataString(cash + ",100," + equipment + ",3,0,0,0,0"),
            "StoreData_Equipments\t" + Uri.EscapeDataString(equipments) });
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
    public void BuyingWithCashChargesOwnsEquipsAndSaves()
    {
        using var run = Saved(5000);
        Assert.Contains("label Cash: 2500", run.Play("GunShop", "wait 1", "tap TabSecondary", "tap Revolver", "tap BuyButton", "wait 3", "screen"));
        Assert.Equal("2500", Info(run)[0]);
        Assert.Equal("1", Info(run)[3]);
        Assert.Equal("2", Row(run, 1, 1)[1]);
    }

    [Fact]
    public void BuyingIntoAnEmptySlotEquipsTheItem()
    {
        using var run = Saved(5000, "15,0,-1,0", "||0,0");
        run.Play("GunShop", "wait 1", "tap TabEquipment", "tap Flashbang", "tap BuyButton", "wait 3");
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
    public void EachUpgradeAndModuleIsPaidShownAndKept()
    {
        using var run = Saved(50000);
        string output = run.Play("GunShop", "wait 1", "tap TryButton", "tap UpgradeButton", "tap Button5", "tap UpgradeButton",
            "tap Button2", "tap UpgradeButton", "tap Button4", "tap UpgradeButton", "tap Button3", "tap UpgradeButton",
            "tap Button6", "tap UpgradeButton", "tap Button7", "tap UpgradeButton", "screen", "tap Back");
        Assert.Equal("46400", Info(run)[0]);
        // damage, magazine, muffler, reload, fire rate, scope, grenade
        Assert.Equal(new[] { "1", "2", "2", "1", "1", "2", "2" }, Row(run, 0, 15).Skip(3));

        string restart = run.Play("GunShop", "wait 1", "tap TryButton", "screen");
        Assert.Equal(7, restart.Split("sprite upgrade_star: upgrade_star_1").Length - 1);
        Assert.Contains("label Value: 120[00EF5A] +20[-]", restart);
    }

    [Fact]
    public void DamageCostsMoreEachLevelAndStopsAtItsTop()
    {
        using var run = Saved(5000);
        string output = run.Play("GunShop", "wait 1", "tap TryButton", "tap UpgradeButton", "tap UpgradeButton", "tap UpgradeButton",
            "screen", "tap UpgradeButton", "tap Back");
        Assert.Equal("2600", Info(run)[0]);
        Assert.Contains("label MaxLevel: MAX", output);
        Assert.Contains("button UpgradeButton (disabled)", output);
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
    public void TryOnAnUnboughtGunLoadsTheTrainingLevel()
    {
        using var run = new HostRun();
        string output = run.Play("GunShop", "wait 1", "tap Carbine", "tap TryButton", "wait 3");
        Assert.Contains("scene: " + LevelResourceLoader.getLevelName(0, 0), output);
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
    public void TryPlaysTheTriedGunInTheTrainingLevelAndReopensOnIt()
    {
        ConstInstance.setLevelIndex(new Vector2(2, 3));
        Open("GunShop");
        PlayerInfo info = ConstInstance.playerInfo;
        int owned = ConstInstance.StoreItemData[0][info.EquipmentIndex[0]][2];
        Tap("Bolt Sniper"); Tap("TryButton");
        Frames(60);
        Assert.Equal(LevelResourceLoader.getLevelName(0, 0), Application.loadedLevelName);
        Assert.Equal(3, ConstInstance.getEquipmentIndex(0));
        Assert.Equal(info.EquipmentIndex[1], ConstInstance.getEquipmentIndex(1));
        // The tried gun plays with its own ammo; the result's write-back leaves the owned gun's as it was.
        Assert.Equal(int.Parse(LevelData.ItemFullData[0][ConstInstance.getLevelDataEquipmentID(0)][LevelData.ITEM_SUBITEM_BONUS]), info.bulletCurrentCount[0] + info.bulletCurrentTotal[0]);
        ConstInstance.updateEquipmentInfo();
        Assert.Equal(owned, ConstInstance.StoreItemData[0][info.EquipmentIndex[0]][2]);
        Open("GunShop");
        Assert.Equal("Bolt Sniper", GameObject.Find("ItemName").GetComponent<UILabel>().text);
    }

    [Fact]
    public void FromAGameTheShopOpensTheUpgradePageAndGoesBackToTheLevel()
    {
        ConstInstance.setLevelIndex(new Vector2(1, 2));
        ConstInstance.openStorefromGame = ConstInstance.openUpgradingPage = true;
        ConstInstance.GunShopUpgradeTabIndex = 1;
        Open("GunShop");
        Assert.Equal("Service Pistol", GameObject.Find("WeaponName").GetComponent<UILabel>().text);
        Tap("Back"); Tap("Back");
        Frames(60);
        Assert.Equal("Level_1_2", Application.loadedLevelName);
        ConstInstance.openStorefromGame = false;
        ConstInstance.setLevelIndex(Vector2.zero);
    }
}
