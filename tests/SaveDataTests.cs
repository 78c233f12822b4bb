using UnityEngine;

/// <summary>ConstInstance keeps the player's state, and it survives a restart (written, then read back).</summary>
public class SaveDataTests
{
    static void FirstStart()
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
    }

    static void Restart()
    {
        ConstInstance.writeFile(true);
        ConstInstance.readFile();
    }

    [Fact]
    public void CashStarsAndEquipmentSurviveARestart()
    {
        FirstStart();
        ConstInstance.updatePlayerCash(1200);
        ConstInstance.setPlayerCash(-200);
        ConstInstance.updatePlayerCoin(7);
        ConstInstance.setLevelIndex(new Vector2(1, 0));
        Assert.Equal(2, ConstInstance.updateEvaluateLevel(LevelData.EvaluateScore[1][0][1]));
        Assert.Equal(2500, ConstInstance.updateBestScore(2500));
        Assert.Equal(new[] { -1, -1, -1, 1 }, ConstInstance.updateLevelProgress());
        // The gun shop's buy: the bought gun equipped, the old one owned.
        ConstInstance.StoreItemData[0][0][1] = 2;
        ConstInstance.StoreItemData[0][15][1] = 1;
        ConstInstance.playerInfo.EquipmentIndex[0] = 0;
        ConstInstance.setStoreItemDataDamage(0, 0, 2);
        Restart();

        Assert.True(File.Exists(Path.Combine(PlayerPrefs.Folder, "PlayerPrefs.txt")));
        Assert.Equal(1000, ConstInstance.getPlayerCash());
        Assert.Equal(7, ConstInstance.getPlayerCoin());
        Assert.Equal(new[] { 1, 2, 2500 }, ConstInstance.SubLevelData[0][1][0]);
        Assert.Equal(1, ConstInstance.CampaignLevelData[1][1][0]);
        Assert.Equal(2, ConstInstance.getAllStageStar());
        Assert.Equal(new Vector2(1, 1), ConstInstance.getNextLevel());
        Assert.Equal(0, ConstInstance.getLevelDataEquipmentID(0));
        Assert.Equal(1, ConstInstance.StoreItemData[0][15][1]);
        Assert.Equal(2, ConstInstance.getStoreItemDataDamage(0, 0));
        Assert.Same(ConstInstance.playerInfo, ConstInstance.getPlayerInfo());
    }

    [Fact]
    public void AFirstStartHasTheDefaults()
    {
        FirstStart();
        PlayerInfo p = ConstInstance.playerInfo;
        Assert.Equal(p.cashDefaultValue, ConstInstance.getPlayerCash());
        Assert.Equal(p.coinDefaultValue, ConstInstance.getPlayerCoin());
        Assert.Equal(p.EquipmentDefaultValue, string.Join(",", p.EquipmentIndex));
        Assert.Equal(p.showHelpCntDefaultValue, p.showHelpCnt);
        Assert.False(p.freeBullet || p.vipPack || p.unlockAllStages);
        Assert.All(ConstInstance.itemStatus, s => Assert.Equal(0, s));
        for (int tab = 0; tab < 4; tab++)
        {
            Assert.Equal(LevelData.ItemFullData[tab].Length, ConstInstance.StoreItemData[tab].Length);
            for (int idx = 0; idx < LevelData.ItemFullData[tab].Length; idx++)
                Assert.Equal(idx == p.EquipmentIndex[tab] ? 2 : 0, ConstInstance.StoreItemData[tab][idx][1]);
        }
        // The training level and the first stage are open; the next stage needs stars.
        int open = LevelData.CampaignUnlockStars.TakeWhile(stars => stars == 0).Count();
        Assert.Equal(Enumerable.Range(0, LevelData.EvaluateScore.Length).Select(m => m < open ? 1 : 0), ConstInstance.MainLevelData[0]);
        Assert.Equal(1, ConstInstance.CampaignLevelData[1][0][0]);
        Assert.Equal(0, ConstInstance.CampaignLevelData[1][1][0]);
        Assert.Equal(open, ConstInstance.getCurrentLockStage());
        Assert.Equal(0, ConstInstance.getAllStageStar());
        Assert.False(ConstInstance.getDailyGift());
        Assert.Equal(3, ConstInstance.missionEventData.Length);
        Assert.False(ConstInstance.missionEventCheckAward());
    }

    [Fact]
    public void WriteFileTrueStoresEverySection()
    {
        FirstStart();
        ConstInstance.updatePlayerCoin(3);
        ConstInstance.hasRatingBonus = 1;
        ConstInstance.writeFile(true);
        var empty = new[] { StoreDataType.UserInfoBBS, StoreDataType.GamePolicy, StoreDataType.Promotion };
        foreach (StoreDataType section in Enum.GetValues<StoreDataType>().Except(empty))
            Assert.True(PlayerPrefs.HasKey("StoreData_" + section), section.ToString());
        Assert.Equal("3", PlayerPrefs.GetString("StoreData_PlayerInfo").Split(',')[1]);
        Assert.StartsWith("5,1,", PlayerPrefs.GetString("StoreData_Rating"));
    }

    [Fact]
    public void UpgradeLevelsFollowTheStoredStates()
    {
        FirstStart();
        ConstInstance.setStoreItemDataSinper(0, 0, 1);
        Assert.Equal((1, 1), (ConstInstance.getStoreItemDataSinper(0, 0), ConstInstance.getStoreItemDataSinperState(0, 0)));
        ConstInstance.setStoreItemDataSinper(0, 0, 2);
        ConstInstance.setStoreItemDataRecoil(0, 0, 2);
        Assert.Equal((1, 2), (ConstInstance.getStoreItemDataSinper(0, 0), ConstInstance.getStoreItemDataSinperState(0, 0)));
        Assert.Equal((1, 2), (ConstInstance.getStoreItemDataRecoil(0, 0), ConstInstance.getStoreItemDataRecoilState(0, 0)));
        Assert.Equal(0, ConstInstance.getStoreItemDataMagazineCount(0, 0));

        ConstInstance.upgradeItemtoMax(0, 4);
        int levels = Enumerable.Range(1, 3).TakeWhile(l => LevelData.getWeaponDataDamage(0, 4, l) != -1).Count();
        Assert.Equal(levels, ConstInstance.getStoreItemDataDamage(0, 4));
        Assert.Equal(2, ConstInstance.getStoreItemDataMagazineCountState(0, 4));
        Assert.Equal(1, ConstInstance.getStoreItemDataReload(0, 4));
        Assert.Equal(1, ConstInstance.getStoreItemDataLoad(0, 4));
        Assert.Equal(LevelData.getWeaponDataSinper(0, 4) == 0 ? 2 : 0, ConstInstance.getStoreItemDataSinperState(0, 4));
        Assert.Equal(LevelData.getWeaponDataGrenade(0, 4) > 0 ? 2 : 0, ConstInstance.getStoreItemDataGrenadeState(0, 4));
    }

    [Fact]
    public void TheDailyGiftComesOnceADay()
    {
        FirstStart();
        Assert.True(ConstInstance.checkGetDailyGift());
        ConstInstance.resumeDailyGiftCount();
        Assert.True(ConstInstance.getDailyGift());
        Assert.Equal(1, ConstInstance.hasDailyGift);
        ConstInstance.receivedDailyGift();
        Restart();
        Assert.False(ConstInstance.getDailyGift());
        Assert.False(ConstInstance.checkGetDailyGift());

        // A day later: the stored day moved one back.
        int[] gift = PlayerPrefs.GetString("StoreData_DailyGift").Split(',').Select(int.Parse).ToArray();
        gift[1]--;
        PlayerPrefs.SetString("StoreData_DailyGift", string.Join(",", gift));
        ConstInstance.readFile();
        Assert.True(ConstInstance.checkGetDailyGift());
        ConstInstance.resumeDailyGiftCount();
        Assert.Equal(2, ConstInstance.hasDailyGift);
        Assert.True(ConstInstance.getDailyGift());
    }
}
