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
        using var run = new HostRun();
        // Level 1-2: a dog, which runs off when shot, comes down the middle; its item stays where it was hit.
        var shots = Enumerable.Repeat(new[] { "touch", "tap ButtonFire", "wait 1" }, 20).SelectMany(c => c);
        string output = run.Play("Level_1_1", new[] { "wait 1", "touch" }.Concat(shots).ToArray());
        string dropped = Regex.Match(output, @"dropItem item_(\w+) at").Groups[1].Value;
        string hit = Regex.Match(output, @"hitItem (\w+) for \d+ s").Groups[1].Value;
        Assert.NotEqual("", dropped);
        Assert.Equal(dropped.Replace("_", ""), hit.ToLower());
    }
}
