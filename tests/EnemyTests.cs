/*
 * Tests the special enemies on level scenes in this process. Await starts a level and steps it for
 * up to 120 s until an NPC whose name starts with the model is present. Meanwhile, every 30th
 * frame, it shoots down each other AI enemy. Play steps frames at 30 per second, calls the frame
 * callback, then refills the player's HP before the frame runs, and stops early once until is
 * true. Fires tells whether the right weapon's fire sound plays, and Shoot casts a damaging ray
 * from the main camera. Dispose resets the engine after each test.
 */
using UnityEngine;

/// <summary>
/// The special enemies on their levels' scenes (3-2: lift soldier, kidnapper, shield; 3-1: motorcycle,
/// tower), by their rules. In-process.
/// </summary>
public class EnemyTests : IDisposable
{
    public void Dispose() => EngineLoop.Reset();

    /// <summary>The level played until an NPC of the model is in (others shot down).</summary>
    static GameObject Await(string scene, string model)
    {
        InProcess.StartLevel(scene);
        GameObject found = null;
        Play(120, () =>
        {
            foreach (GameObject npc in control.NpcObject)
                if (npc && npc.name.StartsWith(model)) found = found ?? npc;
                else if (npc && npc.GetComponent<AI_ENEMY_BASE>() && Time.frameCount % 30 == 0)
                    npc.GetComponent<ModelHP>().applyDamage(10000, true, HurtKind.Gun, 0, 0.5f, npc.transform.position, false);
        }, () => found);
        Assert.NotNull(found);
        return found;
    }

    static GameControl control => (GameControl)ConstInstance.gameControl;

    static void Play(float seconds, Action frame, Func<bool> until = null)
    {
        // until is checked before each frame, so a condition that is already true runs none.
        for (int i = 0; i < seconds * 30 && !(until?.Invoke() ?? false); i++)
        {
            frame();
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            EngineLoop.Frame(1f / 30);
        }
    }

    static bool Fires(GameObject npc) => npc.GetComponent<ModelBodyAnimator>().getRightWeaponGO().GetComponent<ModelWeaponBase>().fireSound.isPlaying;

    static void Shoot(Vector3 at, int damage)
    {
        Vector3 from = Camera.main.transform.position;
        control.inputControlScript.shootRay(new Ray(from, at - from), damage);
    }

    [Fact]
    public void ALiftSoldierRisesFiresDucksAndRisesAgain()
    {
        GameObject lift = Await("Level_3_1", "character_10");
        var heights = new List<string>();
        bool fired = false;
        Play(30, () =>
        {
            float y = lift.transform.position.y;
            // Between the two bounds the soldier is moving and nothing is recorded; only changes
            // are appended, so the list reads as a sequence of moves.
            string h = y > -0.01f ? "up" : y < -1.99f ? "down" : null;
            if (h != null && (heights.Count == 0 || heights[^1] != h)) heights.Add(h);
            fired |= Fires(lift);
        }, () => !lift);
        // Only the first four changes count: starting down, it rose, ducked and rose again.
        Assert.True(fired && string.Join(" ", heights.Take(4)) == "down up down up");
    }

    [Fact]
    public void ALiftSoldierFiresAfterALoadThatEjectsNoShell()
    {
        // The lift soldier's (assault 4) lift attacks: a load whose stage code (1) ejects no shell, then its shot.
        object[] mode = (object[])LevelData.NPC_AI_DATA[0][(int)AI_DATA.ASSAULT_04][0];
        object attacks = mode[2];
        // The load entry goes first in the mode's attack list; the table is static, so the finally
        // restores the original array.
        mode[2] = ((UnityScript.Lang.Array[])attacks).Prepend(new UnityScript.Lang.Array((float)AIAnimation_Enemy.ANIMATION_LOAD, 0.1f, 1f, 0f, 0.3f)).ToArray();
        try
        {
            GameObject lift = Await("Level_3_1", "character_10");
            bool fired = false;
            // The run stops as soon as the soldier fires or is gone.
            Play(15, () => fired |= Fires(lift), () => fired || !lift);
            Assert.True(fired);
        }
        finally { mode[2] = attacks; }
    }

    [Fact]
    public void NoEnemyStartsAnAttackInTheAreasItsPointTurnsOff()
    {
        InProcess.StartLevel("Level_1_0");
        foreach (EnemyWayPoint point in UnityEngine.Object.FindObjectsOfType(typeof(EnemyWayPoint)))
            point.enabled_LAttackArea = point.enabled_RAttackArea = false;
        var log = new List<string>();
        Debug.Output = log.Add;
        try { Play(20, () => { }); }
        finally { Debug.Output = Console.WriteLine; }
        // The setup line shows the AI ran, so a missing attack line comes from the turned-off
        // areas.
        Assert.Contains(log, l => l.Contains("AI_Base setAIData()"));
        Assert.DoesNotContain(log, l => l.EndsWith("-> start Attack"));
    }

    [Fact]
    public void AKidnappersHostageShotCountsAgainstThePlayer()
    {
        GameObject kidnapper = Await("Level_3_1", "character_11");
        // The shot waits until the kidnapper has risen.
        Play(10, () => { }, () => kidnapper.transform.position.y > -0.01f);
        PlayerInfo info = ConstInstance.playerInfo;
        int casualties = info.casualtyCount, kills = info.kill;
        // A shot 0.65 above the hostage's point hits the hostage, which adds a casualty but no
        // kill and leaves the kidnapper's HP above zero.
        Shoot(kidnapper.transform.Find("hostage_kidnapped").position + Vector3.up * 0.65f, 60);
        Assert.Equal(casualties + 1, info.casualtyCount);
        Assert.Equal(kills, info.kill);
        Assert.True(kidnapper.GetComponent<ModelHP>().getHP() > 0);
    }

    [Fact]
    public void AShieldStopsTheShotsOnItButNotAHeadShot()
    {
        GameObject soldier = Await("Level_3_1", "character_06");
        Play(10, () => { }, () => soldier.transform.position.y > -0.01f);
        ModelHP hp = soldier.GetComponent<ModelHP>();
        // A shot 0.75 above the soldier's base hits the shield and leaves HP at 200; the head shot
        // then lowers it.
        Shoot(soldier.transform.position + Vector3.up * 0.75f, 60);
        Assert.Equal(200, hp.getHP());
        Shoot(soldier.GetComponent<ModelBodyAnimator>().headObj.transform.position, 60);
        Assert.True(hp.getHP() < 200);
    }

    [Fact]
    public void AMotorcycleDrivesInItsGunnerFiresAndItDrivesOn()
    {
        GameObject moto = Await("Level_3_0", "machine_bmw_01_moto");
        float entry = moto.transform.position.x;
        bool firedAtSpot = false;
        // A shot counts only when the bike is exactly at x 4, and the run ends once the bike
        // passes x 0.
        Play(10, () => firedAtSpot |= Fires(moto) && moto.transform.position.x == 4, () => moto.transform.position.x < 0);
        // An entry beyond x 8 shows it drove in from outside the firing spot.
        Assert.True(entry > 8 && firedAtSpot && moto.transform.position.x < 0);
    }

    [Fact]
    public void AGunTowerFiresFromItsPlace()
    {
        GameObject tower = Await("Level_3_0", "machine_guntower_01");
        Vector3 place = tower.transform.position;
        bool fired = false;
        Play(15, () => fired |= Fires(tower));
        // The exact position match shows the tower never moved.
        Assert.True(fired && place == tower.transform.position);
    }
}
