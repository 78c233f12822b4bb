using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>The design tables keep the rules the level, shop and mission screens rely on.</summary>
public class GameDataTests
{
    static int Cell(string[] item, int col) => (int)float.Parse(item[col], CultureInfo.InvariantCulture);

    [Fact]
    public void EveryLevelHasItsSceneAModeWavesAndNpcsThatExist()
    {
        var modes = new HashSet<GameMode>();
        var scenes = new HashSet<string> { "MainMenu", "GameLevelSelect", "GunShop", "IAPStore" };
        Assert.Single(LevelData.EvaluateScore[0]);
        Assert.Equal("Level_0_0", LevelResourceLoader.getLevelName(0, 0));
        for (int m = 0; m < LevelData.EvaluateScore.Length; m++)
            for (int s = 0; s < LevelData.EvaluateScore[m].Length; s++)
            {
                int[] stars = LevelData.EvaluateScore[m][s];
                Assert.True(stars[0] > 0 && stars[0] < stars[1] && stars[1] < stars[2]);
                Assert.True(scenes.Add(LevelResourceLoader.getLevelName(m, s)));
                int[] row = LevelData.getLevelData(m, s);
                modes.Add((GameMode)row[0]);
                Assert.True(row[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT] > 0);
                int slots = row[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT];
                Assert.Equal(14 + 14 * slots + 7, row.Length);
                for (int i = 0; i < slots; i++)
                {
                    int[] npc = row[(14 + i * 14)..(28 + i * 14)];
                    Assert.InRange(npc[0], 0, (int)MODEL.Max - 1);
                    Assert.True(npc[1] == -1 || AnimatorData.getAnimatorControllerPath(npc[1]) != "");
                    Assert.True(Math.Max(npc[2], npc[3]) < LevelData.EQUIPLIST.Length && npc[8] > 0);
                    Assert.True(Enum.IsDefined(typeof(NPC_TYPE), LevelData.getNpcPointKind(row, i)));
                    if (npc[4] == -1) continue;
                    int ai = LevelData.getNpcProfileData(npc[4])[(int)PROFILE_COL.AI_DATA];
                    Assert.NotEmpty((float[])LevelData.getAIData(ai, 0)[0]);
                }
            }
        foreach (GameMode mode in Enum.GetValues<GameMode>())
            Assert.True(mode == GameMode.WIP || modes.Contains(mode), mode + " has no level");
        foreach (var (boss, ai) in new[] { (1, AI_DATA.BOSS_TERMINATOR_01), (2, AI_DATA.BOSS_GHOSTRIDER_01), (3, AI_DATA.BOSS_IRONMAN_01) })
            Assert.True(LevelData.bossStepEquip[boss].Length == 3 && LevelData.NPC_AI_DATA[(int)ai / 100][(int)ai % 100].Length == 3);
    }

    [Fact]
    public void ShopItemsHoldTheColumnsTheScreensReadAndRiseWithLevel()
    {
        string[][][] items = LevelData.ItemFullData;
        Assert.Equal(0, Cell(items[0][15], LevelData.ITEM_ITEM_COST) + Cell(items[0][15], LevelData.ITEM_ITEM_COIN));
        for (int tab = 0; tab < 4; tab++)
            for (int eid = 0; eid < items[tab].Length; eid++)
            {
                string[] item = items[tab][eid];
                Assert.NotEqual("", item[LevelData.ITEM_ITEM_NAME]);
                for (int col = 1; col <= LevelData.CHARACTER_SKILL_LEVEL; col++) Cell(item, col);
                if (tab == 3) continue;
                int cost = LevelData.ATTRIBUTE_DAMAGE1_COST;
                for (int l = 1; l < 4; l++)
                    Assert.True(LevelData.getWeaponDataDamage(tab, eid, l) > LevelData.getWeaponDataDamage(tab, eid, l - 1) && (l == 3 || Cell(item, cost + l) > Cell(item, cost + l - 1)));
                Assert.Equal(-1, LevelData.getWeaponDataDamage(tab, eid, 4));
                Assert.True(LevelData.getWeaponDataMagazineCount(tab, eid, 1) > LevelData.getWeaponDataMagazineCount(tab, eid, 0));
                Assert.Equal(-1, LevelData.getWeaponDataReload(tab, eid, 2));
            }
        Assert.Equal("", LevelData.getItemDataPrefabName(1, -1));
        Assert.Equal(-1f, LevelData.getWeaponReloadTime(2, -1, 0));
    }

    [Fact]
    public void IndexConstantsAreDistinct()
    {
        var widths = new Dictionary<string, int> { ["ATTRIBUTE_DAMAGE1"] = 4, ["ATTRIBUTE_DAMAGE1_COST"] = 3, ["ATTRIBUTE_FIRERATE1"] = 2, ["ATTRIBUTE_CLIP1"] = 2, ["ATTRIBUTE_RELOAD1"] = 2, ["ATTRIBUTE_STABLE1"] = 2 };
        var cols = typeof(LevelData).GetFields().Where(f => f.FieldType == typeof(int) && Regex.IsMatch(f.Name, "^(ITEM_|ATTRIBUTE_|CHARACTER_|SKILL_)"))
            .SelectMany(f => Enumerable.Range((int)f.GetValue(null)!, widths.GetValueOrDefault(f.Name, 1))).ToList();
        Assert.Equal(34, cols.Count);
        Assert.Equal(cols.Count, cols.Distinct().Count(c => c >= 0 && c < LevelData.ItemFullData[0][0].Length));
        var boss = new[] { LevelData.BOSS_S_E_DUMMY_IDX, LevelData.BOSS_S_E_CTL_IDX, LevelData.BOSS_S_E_R_WEAPON_IDX, LevelData.BOSS_S_E_L_WEAPON_IDX, LevelData.BOSS_S_E_WEAPON_HIDE };
        Assert.Equal(5, boss.Distinct().Count(c => c >= 0 && c < 5));
        var events = typeof(MissionData).GetFields().Where(f => f.Name.StartsWith("MISSION_EVENT_")).Select(f => (int)f.GetValue(null)!);
        Assert.Equal(17, events.Distinct().Count(e => e >= 0 && e <= 18));
        Assert.NotEqual(MissionData.MISSION_REWARD_CASH, MissionData.MISSION_REWARD_DIAMOND);
    }

    [Fact]
    public void MissionsFillThreeSlotsCompleteAtTheirTargetAndRefill()
    {
        MissionEvent[] slots = MissionData.getMissionEvent(new MissionEvent[0], 0);
        Assert.Equal(3, slots.Select(e => e.index).Distinct().Count(i => i >= 0));
        int[] act = new int[19];
        act[slots[0].eventID] = 1000;
        MissionData.checkMissionEventCompleted(slots, act);
        Assert.True(slots[0].checkAward() && !slots[1].checkAward());
        Assert.All(act, a => Assert.Equal(0, a));
        int claimed = slots[0].index;
        slots[0].award();
        MissionEvent next = MissionData.getMissionEvent(slots, 0)[0];
        Assert.True(next.eventState == 0 && new[] { claimed, slots[1].index, slots[2].index }.All(i => i != next.index));
    }
}
