using System.Text.RegularExpressions;
using UnityEngine;
using static HostRun;
using static InProcess;

/// <summary>
/// Hunting (its win and its loss), a civilian shot, the player's grenade, a drop item (an animal shot
/// leaves one, shot it gives what it holds): through the host's scenes; in-process, that the drop item's
/// power-up lasts its time and that an enemy's grenade hurts the player.
/// </summary>
public class ItemsTests
{
    [Fact]
    public void HuntingIsWonWhenEnoughMeatIsShotBeforeThePreyEscapes()
    {
        using var run = new HostRun(opens: "Level_2_1");
        // Level 2-2: 30 meat; a deer gives 10, a duck 15; the fifth prey to escape ends it.
        string output = run.Play("Level_2_1", Start.Concat(Shots(25, "1", (480, 320))).Concat(new[] { "wait 60", "screen" }).ToArray());
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
        Assert.Contains("killNpc animal_02_deer(Clone), kills 3", output);
        Assert.Contains("button ButtonNext\n", output);
    }

    [Fact]
    public void HuntingIsLostWhenThePreyEscapesWithTooLittleMeat()
    {
        using var run = new HostRun(opens: "Level_2_1");
        string output = run.Play("Level_2_1", Start.Concat(new[] { "wait 40", "screen" }).ToArray());
        Assert.Contains("doGameOver: LEVEL_FAIL", output);
        Assert.DoesNotContain("killNpc", output);
        Assert.Contains("button ButtonNext (disabled)", output);
    }

    [Fact]
    public void ACivilianShotCountsAgainstThePlayer()
    {
        using var run = new HostRun(opens: "Level_2_2");
        // Level 2-3: the reporter walks to the centre; his kill costs 200 score and 50 cash.
        string output = run.Play("Level_2_2", Start.Concat(new[] { "wait 10" }).Concat(Shots(5, "1", (480, 320)))
            .Concat(new[] { "tap ButtonPause", "tap ButtonExit", "wait 5", "screen" }).ToArray());
        Assert.Contains("killNpc reporter_01(Clone)", output);
        Assert.Contains("label ScoreKills: -200", output);
        Assert.Contains("label ValueCash: -50", output);
    }

    [Fact]
    public void TheGrenadeButtonThrowsAGrenadeThatKillsTheEnemyItLandsBy()
    {
        using var run = new HostRun();
        run.Seed(("Equipments", "||0,2,5"));
        string output = run.Play("Level_1_0", Start.Concat(new[] { "wait 12", "touch 535 341", "tap ButtonGrenade", "wait 3" }).ToArray());
        Assert.Contains("4 left", output);
        Assert.Contains("killNpc character_01(Clone), kills 1", output);
        // Its radius (3) reaches no other soldier (4 apart).
        Assert.DoesNotContain("kills 2", output);
    }

    [Fact]
    public void AnAnimalShotDropsAnItemAndTheItemShotGivesWhatItHolds()
    {
        using var run = new HostRun(opens: "Level_1_1");
        // Level 1-2: a duck and a dog, which run off when shot, come down the middle; an item stays where one was hit.
        string output = run.Play("Level_1_1", new[] { "wait 1", "touch" }.Concat(Shots(20, "1", (480, 320))).ToArray());
        var dropped = Regex.Matches(output, @"dropItem item_(\w+) at").Select(m => m.Groups[1].Value.Replace("_", "")).ToList();
        var hit = Regex.Matches(output, @"hitItem (\w+) for \d+ s").Select(m => m.Groups[1].Value.ToLower()).ToList();
        Assert.NotEmpty(hit);
        Assert.All(hit, kind => Assert.Contains(kind, dropped));
    }

    //==================== In-process
    static GameControl Play()
    {
        GameControl control = StartLevel();
        Frames(2);
        return control;
    }

    [Fact]
    public void ADropItemShotStartsItsPowerUpForItsTime()
    {
        GameControl control = Play();
        UnityEngine.Object prefab = Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[(int)DropItem.Beverages]);
        GameObject item = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 5), Quaternion.identity);
        Assert.False(control.getPowerUpMode());
        UICamera.Tap(GameObject.Find("ButtonFire"));
        Frames(0.1f);
        Assert.False(item);
        Assert.True(control.getPowerUpMode());
        Frames(9.5f);
        Assert.True(control.getPowerUpMode());
        Frames(1);
        Assert.False(control.getPowerUpMode());
    }

    [Fact]
    public void AnEnemysGrenadeIsLobbedOntoThePlayerAndHurtsHim()
    {
        GameControl control = Play();
        var log = new List<string>();
        Debug.Output = log.Add;
        var weapon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/weapons/weapon_grenade"), new Vector3(0, 1, 15), Quaternion.identity);
        ModelWeaponGrenade grenade = weapon.GetComponent<ModelWeaponGrenade>();
        grenade.damageEnemy = 20;
        grenade.target = control.transform;
        float hp = ConstInstance.playerInfo.hp;
        grenade.Fire();
        Frames(2);
        Debug.Output = Console.WriteLine;
        Assert.Contains(log, l => l.StartsWith("grenade boom at (0.0, 0."));
        Assert.True(ConstInstance.playerInfo.hp <= hp - grenade.damage);
    }
}
