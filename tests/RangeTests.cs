using UnityEngine;
using static InProcess;

/// <summary>
/// The shooting range: the training level's targets through the host; in-process, a range
/// mini-game (1-4, fixed targets) whose targets hold its waves, count as no kills and clear it once
/// its last wave is down.
/// </summary>
public class RangeTests
{
    [Fact]
    public void TheTrainingLevelRunsItsTargets()
    {
        using var run = new HostRun();
        // A fixed target stands at (-3, 1, 12); the first of the lane's three movers crosses
        // (-2.4, 2.5, 14) as the second shot goes; the other two reach the lane's end.
        string output = run.Play("Level_0_0", "wait 1", "touch", "wait 1", "touch", "touch 341 366", "tap ButtonFire", "wait 0.1", "screen",
            "wait 0.4", "touch 384 419", "tap ButtonFire", "wait 15");
        Assert.Contains("updateHurtNum range_ttarget1: ", output);
        Assert.Matches(@"label HurtNum: \d+", output);
        Assert.Contains("killNpc range_ttarget1, kills 1", output);
        Assert.Contains("killNpc range_ttarget2 head shot, kills 2", output);
        Assert.Contains("appleObjectFail: 2 targets got away", output);
        Assert.DoesNotContain("appleObjectFail: 3", output);
    }

    [Fact]
    public void AFixedTargetLeftToDoItsOwnDeathBreaksAndCountsItsKill()
    {
        StartLevel("Level_0_0");
        ModelHP target = GameObject.Find("range_ttarget1").GetComponent<ModelHP>();
        target.autoDoDead = true;
        Assert.True(target.applyDamage(100, true, HurtKind.Gun, 0, 0.5f, target.transform.position, false));
        Assert.Equal(1, ConstInstance.playerInfo.kill);
    }

    [Fact]
    public void ARangesTargetsHoldItsWavesAreNoKillsAndItClearsOnceItsLastWaveIsDown()
    {
        var log = new List<string>();
        StartLevel("Level_1_3", () => Debug.Output = log.Add);
        Frames(28);
        Assert.Contains("wave 1/3: 3 npc", log);
        Assert.DoesNotContain("wave 2/3: 3 npc", log);
        var control = (GameControl)ConstInstance.gameControl;
        // Each on a point of its own.
        Assert.Equal(3, control.NpcObject.Select(t => t.transform.position.x).Distinct().Count());
        for (int i = 0; i < 120 && !log.Contains("doGameOver: LEVEL_CLEAR"); i++)
        {
            GameObject target = control.NpcObject.FirstOrDefault(t => t && t.GetComponent<ModelHP>().getHP() > 0);
            if (target)
            {
                Input.Touch(Camera.main.WorldToScreenPoint(target.transform.position));
                Frames(0.1f);
                UICamera.Tap(GameObject.Find("ButtonFire"));
            }
            Frames(0.5f);
        }
        Debug.Output = Console.WriteLine;
        Assert.Contains("doGameOver: LEVEL_CLEAR", log);
        Assert.Equal(0, ConstInstance.playerInfo.kill);
        Assert.Equal(9, ConstInstance.playerInfo.casualtyCount);
    }
}
