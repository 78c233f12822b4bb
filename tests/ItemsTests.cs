using UnityEngine;
using static InProcess;

/// <summary>
/// Hunting (its win and its loss), a civilian shot, the player's grenade, a drop item's
/// power-up and the training (its moving targets, its way back to the gun shop): through the
/// host's scenes, and in-process the rules they rest on.
/// </summary>
public class ItemsTests
{
    static ItemsTests()
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("items-data-").FullName);
    }

    // Closes the mission tips (and level 1-1's help).
    static readonly string[] Start = { "wait 1", "touch", "wait 1", "touch" };

    // Shots at the centre, one a second.
    static IEnumerable<string> Shots(int count) =>
        Enumerable.Repeat(new[] { "touch", "tap ButtonFire", "wait 1" }, count).SelectMany(c => c);

    [Fact]
    public void HuntingIsWonWhenEnoughMeatIsShotBeforeThePreyEscapes()
    {
        using var run = new HostRun();
        // Level 2-2: 30 meat; a deer gives 10, a duck 15; the fifth prey to escape ends it.
        string output = run.Play("Level_2_1", Start.Concat(Shots(25)).Concat(new[] { "wait 60", "screen" }).ToArray());
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
        Assert.Contains("killNpc animal_02_deer(Clone), kills 3", output);
        Assert.Contains("button ButtonNext\n", output);
    }

    [Fact]
    public void HuntingIsLostWhenThePreyEscapesWithTooLittleMeat()
    {
        using var run = new HostRun();
        string output = run.Play("Level_2_1", Start.Concat(new[] { "wait 40", "screen" }).ToArray());
        Assert.Contains("doGameOver: LEVEL_FAIL", output);
        Assert.DoesNotContain("killNpc", output);
        Assert.Contains("button ButtonNext (disabled)", output);
    }

    [Fact]
    public void ACivilianShotCountsAgainstThePlayer()
    {
        using var run = new HostRun();
        // Level 2-3: the reporter walks to the centre; his kill costs 200 score and 50 cash.
        string output = run.Play("Level_2_2", Start.Concat(new[] { "wait 10" }).Concat(Shots(5))
            .Concat(new[] { "tap ButtonPause", "tap ButtonExit", "wait 5", "screen" }).ToArray());
        Assert.Contains("killNpc reporter_01(Clone)", output);
        Assert.Contains("label ScoreKills: -200", output);
        Assert.Contains("label ValueCash: -50", output);
    }

    [Fact]
    public void TheGrenadeButtonThrowsAGrenadeThatKillsTheEnemyItLandsBy()
    {
        using var run = new HostRun();
        File.AppendAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"), "StoreData_Equipments\t" + Uri.EscapeDataString("||0,2,5") + "\n");
        string output = run.Play("Level_1_0", Start.Concat(new[] { "wait 12", "touch 535 341", "tap ButtonGrenade", "wait 3" }).ToArray());
        Assert.Contains("4 left", output);
        Assert.Contains("killNpc character_01(Clone), kills 1", output);
    }

    //==================== In-process
    static GameControl StartLevel()
    {
        OpenLevel("Level_1_0");
        Frames(1);
        for (int i = 0; i < 2; i++)
        {
            Input.Touch(new Vector2(480, 320));
            Frames(1);
        }
        Frames(2);
        return (GameControl)ConstInstance.gameControl;
    }

    [Fact]
    public void ABlastKillsTheEnemiesWithinItsRadiusOnly()
    {
        GameControl control = StartLevel();
        ModelHP[] soldiers = new[] { 0f, 2.5f, 4f }.Select(x =>
        {
            GameObject go = LevelData.LoadModelPrefab((int)MODEL.character_01_01_01, 0, -1, 0);
                ((AI_Base)go.GetComponent(typeof(AI_Base))).enabled = false;
            go.transform.position = new Vector3(x, 0, 40);
            go.GetComponent<ModelHP>().setDamageHP(5, 100);
            return go.GetComponent<ModelHP>();
        }).ToArray();
        Grenade_Remover grenade = new GameObject("grenade").AddComponent<Grenade_Remover>();
        grenade.transform.position = new Vector3(0, 0, 40);
        grenade.SetbombDamage(150);
        grenade.SetbombRadius(3);
        int kills = ConstInstance.playerInfo.kill;
        grenade.Boom();
        Assert.Equal(new[] { 0, 0, 100 }, soldiers.Select(s => (int)s.getHP()).ToArray());
        Assert.Equal(kills + 2, ConstInstance.playerInfo.kill);
        Frames(0.1f);
        Assert.False(grenade);
    }

    [Fact]
    public void ADropItemShotStartsItsPowerUpForItsTime()
    {
        GameControl control = StartLevel();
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
    public void AMovingRangeTargetThatReachesTheLanesEndIsGoneAndCountsAFail()
    {
        StartLevel();
        var log = new List<string>();
        Debug.Output = log.Add;
        var target = new GameObject("range_ttarget1") { layer = LayerMask.NameToLayer("RangeTarget") };
        target.AddComponent<BoxCollider>().size = Vector3.one;
        target.AddComponent<Rigidbody>().useGravity = false;
        target.AddComponent<MoveTargetAI>().speed = 2;
        target.transform.position = new Vector3(0, 0, 10);
        GameObject end = new GameObject("LaneEnd");
        end.transform.position = new Vector3(4, 0, 10);
        BoxCollider zone = end.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        end.AddComponent<CollisionRange>().targetKind = RANGE_TARGET_KIND.MOVE_TARGET;
        Frames(2.5f);
        Debug.Output = Console.WriteLine;
        Assert.False(target);
        Assert.Contains("appleObjectFail: 1 targets got away", log);
    }

    [Fact]
    public void TheTrainingTriedFromTheGunShopLeadsBackToTheGunShop()
    {
        using var run = new HostRun();
        string output = run.Play("GunShop", new[] { "wait 1", "tap TabSecondary", "tap Revolver", "tap TryButton", "wait 3" }
            .Concat(Start).Concat(new[] { "wait 2", "tap ButtonPause", "tap ButtonExit", "wait 5", "tap ButtonLevelSelect", "wait 3", "screen" }).ToArray());
        string[] scenes = output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("scene: ")).ToArray();
        Assert.Equal(new[] { "scene: GunShop", "scene: Level_0_0", "scene: GunShop" }, scenes);
        Assert.Contains("label ItemName: Revolver", output);
    }

    [Fact]
    public void AnEnemysGrenadeIsLobbedOntoThePlayerAndHurtsHim()
    {
        GameControl control = StartLevel();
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
