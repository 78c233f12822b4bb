/*
 * Clears stored preferences, drives ConstInstance's cash, coin, star and score updates for level
 * (1, 0), writes everything to the preferences file and reads it back to check each value survived
 * the round trip.
 */
using UnityEngine;

/// <summary>ConstInstance keeps the player's state, and it survives a restart (written, then read back).</summary>
public class SaveDataTests
{
    [Fact]
    public void CashAndTheBestStarsSurviveARestart()
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        ConstInstance.updatePlayerCash(1200);
        // Together the two cash calls leave 1000 after the reload: 1200, then -200.
        ConstInstance.setPlayerCash(-200);
        ConstInstance.updatePlayerCoin(7);
        ConstInstance.setLevelIndex(new Vector2(1, 0));
        // Reaching the second score threshold of level (1, 0) earns 2 stars; replaying with only
        // the first threshold returns 1, and the stored best stays 2.
        Assert.Equal(2, ConstInstance.updateEvaluateLevel(LevelData.EvaluateScore[1][0][1]));
        // A worse replay keeps the best.
        Assert.Equal(1, ConstInstance.updateEvaluateLevel(LevelData.EvaluateScore[1][0][0]));
        Assert.Equal(2500, ConstInstance.updateBestScore(2500));
        Assert.Equal(new[] { -1, -1, -1, 1 }, ConstInstance.updateLevelProgress());
        ConstInstance.writeFile(true);
        ConstInstance.readFile();

        Assert.True(File.Exists(Path.Combine(PlayerPrefs.Folder, "PlayerPrefs.txt")));
        Assert.Equal(1000, ConstInstance.getPlayerCash());
        Assert.Equal(7, ConstInstance.getPlayerCoin());
        // The stored entry for level (1, 0) ends with the best stars, 2, and the best score, 2500.
        Assert.Equal(new[] { 1, 2, 2500 }, ConstInstance.SubLevelData[0][1][0]);
        Assert.Equal(1, ConstInstance.CampaignLevelData[1][1][0]);
        Assert.Equal(2, ConstInstance.getAllStageStar());
        // With level (1, 0) finished, the next level reads (1, 1).
        Assert.Equal(new Vector2(1, 1), ConstInstance.getNextLevel());
    }
}
