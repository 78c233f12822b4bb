using UnityEngine;

/// <summary>
/// The rules the level's enemies rest on: a hit lowers a model's HP, the killing hit is counted
/// once and as a head shot when it hit the head, and an enemy on its waypoint rises, attacks and
/// hurts the player. In-process, on the level's NPC model.
/// </summary>
public class EnemyTests
{
    /// <summary>Takes the game control's part: counts what reaches the player and the kills.</summary>
    class Recorder : GameControl
    {
        public float damageTaken;
        public int kills, headShots;
        public override void Update() { }
        public override void applyDamage(float damage) => damageTaken += damage;
        public override void killNpc(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
        {
            kills++;
            if (isHeadShot) headShots++;
        }
    }

    static Recorder Player()
    {
        // The enemies keep their target (the player) in a static: the last test's player goes.
        if (ConstInstance.gameControl) UnityEngine.Object.DestroyImmediate(ConstInstance.gameControl.gameObject);
        EngineLoop.Reset();
        var player = new GameObject("Player") { tag = "Player" };
        Recorder recorder = player.AddComponent<Recorder>();
        ConstInstance.gameControl = recorder;
        return recorder;
    }

    /// <summary>The level's rifleman (MODELLIST row 0, the rifle, the Assault animator set).</summary>
    static GameObject Soldier(float attack, float hp)
    {
        Prefabs.RegisterCharacters();
        GameObject model = LevelData.LoadModelPrefab((int)MODEL.character_01_01_01, 0, -1, 0);
        model.GetComponent<ModelHP>().setDamageHP(attack, hp);
        return model;
    }

    [Fact]
    public void HitsLowerHpAndTheKillingHeadHitCountsOnceAsAHeadShot()
    {
        Recorder player = Player();
        ModelHP hp = Soldier(10, 100).GetComponent<ModelHP>();

        Assert.False(hp.applyDamage(30, true, HurtKind.Gun, 0, 0.5f, Vector3.zero, false));
        Assert.Equal(70, hp.getHP());
        Assert.Equal(0, player.kills);

        Assert.True(hp.applyDamage(80, true, HurtKind.HeadShot, 0, 0.5f, Vector3.zero, false));
        Assert.Equal(0, hp.getHP());
        Assert.Equal(1, player.kills);
        Assert.Equal(1, player.headShots);

        // A dead model takes no more kills.
        Assert.False(hp.applyDamage(50, true, HurtKind.Gun, 0, 0.5f, Vector3.zero, false));
        Assert.Equal(1, player.kills);
    }

    [Fact]
    public void AnEnemyInTheAttackAreaRisesAttacksAndHurtsThePlayer()
    {
        Recorder player = Player();
        EnemyWayPoint point = new GameObject("WayPoint").AddComponent<EnemyWayPoint>();
        point.pointID = 7;
        point.transform.position = new Vector3(3, 1, 12);
        EnemyWayPoint.waypointHashtable[7] = new UnityScript.Lang.Array(new object[] { point });

        GameObject model = Soldier(25, 100);
        AI_ENEMY_AWAKE ai = model.GetComponent<AI_ENEMY_AWAKE>();
        ai.setProfile(LevelData.getNpcProfileData((int)PROFILE.ASSAULT_05));
        ai.setAIData(3); // the AWAKE mode
        ai.setWayPoint(EnemyWayPoint.getPointIdx(7, 0));
        ai.setStart();
        Assert.Equal(3f, model.transform.position.x);

        ai.setAttack(true, false);
        for (int frame = 0; frame < 30 * 30 && player.damageTaken == 0; frame++) EngineLoop.Frame(1f / 30);

        Assert.True(player.damageTaken > 0);
        Assert.Equal(0, player.damageTaken % 25);
    }
}
