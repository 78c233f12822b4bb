using UnityEngine;

/// <summary>The level select scene: the lock and star rules its stage tabs and sub-levels show.</summary>
public class GameLevelSelectTests
{
    static int Play(int main, int sub, int score)
    {
        ConstInstance.setLevelIndex(new Vector2(main, sub));
        int stars = ConstInstance.updateEvaluateLevel(score);
        ConstInstance.updateLevelProgress();
        return stars;
    }

    [Fact]
    public void StarsKeepTheBestAndEachStageOpensAtItsStarCount()
    {
        // In this process, nothing written: the store is emptied and read as a first start.
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        int[][] need = LevelData.EvaluateScore[1];
        Assert.Equal(3, Play(0, 0, LevelData.EvaluateScore[0][0][2]));
        Assert.Equal(0, ConstInstance.getAllStageStar());
        for (int sub = 0; sub < 3; sub++) Assert.Equal(3, Play(1, sub, need[sub][2]));
        Assert.Equal(1, Play(1, 0, need[0][0]));
        Assert.Equal(3, ConstInstance.CampaignLevelData[1][0][1]);
        Assert.Equal(9, ConstInstance.getAllStageStar());
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, ConstInstance.CampaignLevelData[1].Select(level => level[0]));
        Assert.Equal(0, ConstInstance.MainLevelData[0][2]);

        Assert.Equal(0, Play(1, 3, need[3][0] - 1));
        Assert.Equal(0, ConstInstance.MainLevelData[0][2]);
        Assert.Equal(1, Play(1, 3, need[3][0]));
        Assert.Equal(LevelData.CampaignUnlockStars[2], ConstInstance.getAllStageStar());
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, ConstInstance.CampaignLevelData[2].Select(level => level[0]));
        Assert.Equal(3, ConstInstance.getCurrentLockStage());
    }
}
