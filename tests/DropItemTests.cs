using System.Text.RegularExpressions;

/// <summary>
/// A drop item in play, through the host: an item-drop unit shot leaves an item, and the item shot
/// gives what it holds (ItemsTests holds the rule that its power-up lasts its time).
/// </summary>
public class DropItemTests
{
    [Fact]
    public void AnAnimalShotDropsAnItemAndTheItemShotGivesWhatItHolds()
    {
        using var run = new HostRun(opens: "Level_1_1");
        // Level 1-2: a duck and a dog, which run off when shot, come down the middle; an item stays where one was hit.
        string output = run.Play("Level_1_1", new[] { "wait 1", "touch" }.Concat(HostRun.Shots(20, "1", (480, 320))).ToArray());
        var dropped = Regex.Matches(output, @"dropItem item_(\w+) at").Select(m => m.Groups[1].Value.Replace("_", "")).ToList();
        var hit = Regex.Matches(output, @"hitItem (\w+) for \d+ s").Select(m => m.Groups[1].Value.ToLower()).ToList();
        Assert.NotEmpty(hit);
        Assert.All(hit, kind => Assert.Contains(kind, dropped));
    }
}
