/*
 * Drives the developer scenes in two ways. Some tests hand a script of commands to a HostRun and
 * search its printed output. The rest open a scene in this process and act on it directly. Open
 * resets the engine loop, clears ConstInstance.instance, installs the scene builder and name
 * table, starts the scene and runs two frames. Gui presses a button by its label and runs one
 * frame, and Find fetches a component from a named object. Every in-process test ends with
 * EngineLoop.Reset, and Open resets first as well, so a test that failed before its own reset
 * leaves no scene behind for the next.
 */
using UnityEngine;
using static InProcess;

/// <summary>The developer test scenes, each opened by its script's name and driven as the host drives it.</summary>
public class DebugSceneTests
{
    /// <summary>Opens a scene of the host's table in this process.</summary>
    static void Open(string scene)
    {
        EngineLoop.Reset();
        ConstInstance.instance = null;
        // The builder and the name table must be in place before Start, which opens the scene by
        // name through them.
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start(scene);
        // Two frames at 30 per second let the scene's objects start before the test acts.
        Frames(2f / 30);
    }

    static void Gui(string text)
    {
        GUI.Press(text);
        // One frame lets the button's handler take effect before the caller checks.
        Frames(1f / 30);
    }

    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so a missing object fails
    /// the test here with a NullReferenceException.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void ShowFpsShowsItsCountersAndAddsAndRemovesClones()
    {
        using var run = new HostRun();
        // Each gui command presses a label that must exist at that moment, so Add(1) is pressed
        // right after Add(0) changed the label; two adds and one Del are expected to leave the
        // label at Add(1) on the screen.
        string output = run.Play("ShowFps", "wait 1", "gui Add(0)", "gui Add(1)", "gui Del", "gui animation:True", "wait 0.1", "screen");
        Assert.Contains("text ShowFps: Vps:29999Fps:29", output);
        Assert.Contains("gui button: Add(1)", output);
        // Pressing animation:True flips the label, so the screen shows animation:False.
        Assert.Contains("gui button: animation:False", output);
        // This line would appear if a gui command found no matching button; its absence shows
        // every press landed.
        Assert.DoesNotContain("No OnGUI button", output);
    }

    [Fact]
    public void TestScriptGUISwitchesCollidersAndRenderersTimeAndScenes()
    {
        Open("TestScriptGUI");
        Gui("Enable/Disable");
        Gui("Disable Building");
        // Disabling one object's collider leaves the other's on; Disable All then turns off the
        // rest.
        Assert.False(Find<Collider>("Building").enabled);
        Assert.True(Find<Collider>("Enemy").enabled);
        Gui("Disable All");
        Assert.False(Find<Collider>("Enemy").enabled);
        Gui("Enable All");
        Assert.True(Find<Collider>("Building").enabled && Find<Collider>("Enemy").enabled);
        Gui("Disable Rander");
        Assert.False(Find<Renderer>("Building").enabled || Find<Renderer>("Enemy").enabled);
        Gui("Time + 0.1");
        // The scale starts at 1, so one step of 0.1 gives 1.1; because float addition makes an
        // exact match fragile, the check uses three decimal places.
        Assert.Equal(1.1f, Time.timeScale, 3);
        // The button's label carries the current scale, so its text depends on the step before.
        Gui("(1.1)Time set 1");
        Assert.Equal(1f, Time.timeScale);
        Gui("Restart Game");
        // The restart reloads the scene; the extra frame lets it build before the renderer,
        // disabled earlier, is seen on again.
        Frames(1f / 30);
        Assert.True(Find<Renderer>("Building").enabled);
        Gui("Enable/Disable");
        Gui("Next Stage");
        Frames(1f / 30);
        // The expected scene is the one after TestScriptGUI in the name table, so that scene must
        // not be the table's last entry.
        Assert.Equal(Scenes.Names[Array.IndexOf(Scenes.Names, "TestScriptGUI") + 1], Application.loadedLevelName);
        EngineLoop.Reset();
    }

    [Fact]
    public void ObjectInstantiateThrowsAClonePerHalfSecond()
    {
        Open("objectInstantiate");
        // 35 frames is just over a second; the test expects exactly two clones by then.
        Frames(35f / 30);
        Rigidbody[] thrown = UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToArray();
        // Counting every Rigidbody works because only the thrown clones are expected to carry one,
        // as the next line checks by name.
        Assert.Equal(2, thrown.Length);
        Assert.All(thrown, r => Assert.Equal("Box(Clone)", r.name));
        // A nonzero y angular velocity shows each clone was spun as well as thrown.
        Assert.All(thrown, r => Assert.NotEqual(0f, r.angularVelocity.y));
        EngineLoop.Reset();
    }

    [Fact]
    public void KYTestKeysSetTheAnimatorsParameters()
    {
        Open("KYTest");
        Animator animator = Find<Animator>("KYTest");
        // Layer 1 is at full weight as soon as the scene opens.
        Assert.Equal(1f, animator.GetLayerWeight(1));
        Input.PressKey(KeyCode.Space);
        Frames(1f / 30);
        // One frame after Space, Shot is on and Run stays off.
        Assert.True(animator.GetBool("Shot"));
        Assert.False(animator.GetBool("Run"));
        // A further frame with no key clears Shot, so it lasts a single frame.
        Frames(1f / 30);
        Assert.False(animator.GetBool("Shot"));
        EngineLoop.Reset();
    }

    [Fact]
    public void GUITestFiresTheModelsWeaponsAndAddsBullets()
    {
        Open("GUITest");
        ModelBodyAnimator body = Find<ModelBodyAnimator>("Model");
        // Both weapons are fetched once before the presses, and their sounds are checked after
        // each press.
        ModelWeaponBase right = body.getRightWeapon(), left = body.getLeftWeapon();
        Gui("Weapon Fire L");
        // Firing the left weapon plays only its own sound.
        Assert.True(left.fireSound.isPlaying);
        Assert.False(right.fireSound.isPlaying);
        Gui("Weapon Add Bullet");
        // Adding bullets reloads both weapons at once.
        Assert.True(right.reloadSound.isPlaying && left.reloadSound.isPlaying);
        Gui("Weapon Set Target");
        Assert.Equal(GameObject.Find("Target").transform, right.target);
        EngineLoop.Reset();
    }

    [Fact]
    public void TestHouseSwapsAndPlaysModels()
    {
        Open("TestHouse");
        ModelBodyAnimator[] models = UnityEngine.Object.FindObjectsOfType(typeof(ModelBodyAnimator)).Cast<ModelBodyAnimator>().ToArray();
        Assert.Equal(2, models.Length);
        // The two models are told apart by parentage: one sits at the root, the other under a
        // parent.
        ModelBodyAnimator first = models.Single(m => m.transform.parent == null), second = models.Single(m => m.transform.parent != null);
        Assert.True(first.GetComponent<Animator>().GetBool("Drunk") && second.GetComponent<Animator>().GetBool("Gavin"));
        Assert.Equal("weapon_whiskey(Clone)", first.getLeftWeaponGO().name);
        Assert.Equal(LayerMask.NameToLayer("Enemy"), second.gameObject.layer);
        Gui("Change1 and play");
        Frames(1f / 30);
        // Change1 replaces the root model, so the lookup is repeated; NotSame proves a new
        // component took its place, and the next check shows the Drunk parameter is on again.
        ModelBodyAnimator swapped = UnityEngine.Object.FindObjectsOfType(typeof(ModelBodyAnimator)).Cast<ModelBodyAnimator>().Single(m => m.transform.parent == null);
        Assert.NotSame(first, swapped);
        Assert.True(swapped.GetComponent<Animator>().GetBool("Drunk"));
        EngineLoop.Reset();
    }

    [Fact]
    public void TestAimCtlFiresAtATargetAndHurtsIt()
    {
        using var run = new HostRun();
        // Fire1 with the mouse in the corner hurts the spawned bloody parts; elsewhere it shoots along the aim; Fire2 throws a grenade.
        string output = run.Play("TestAimCtl", "wait 1", "key LeftControl", "wait 0.2", "touch", "key LeftControl", "wait 0.2", "key LeftAlt", "wait 3");
        // The first hit takes 1000 and leaves 199000, so the target starts at 200000.
        Assert.Contains("applyDamage = 1000 , now HP: 199000", output);
        // A later hit leaves 198862.5, which is 137.5 below that.
        Assert.Contains("now HP: 198862.5", output);
        Assert.Contains("hurt_kind:GrenadeBomb", output);
    }

    [Fact]
    public void ModelAnimationsPanelShowsThePlayedFadeTimeAndANameAfterAMissingClipPlays()
    {
        EngineLoop.Reset();
        var model = new GameObject("Model");
        Animation animation = model.AddComponent<Animation>();
        ModelAnimation modelAnimation = model.AddComponent<ModelAnimation>();
        // Empty group and mix arrays give the component nothing to blend, so only the played clip
        // names matter; the frame after lets it start.
        modelAnimation.groupAnimation = new GroupAnimation[0];
        modelAnimation.mixTFS = new Transform[0];
        Frames(1f / 30);
        // isShow is static; it is turned off again after the plays so later tests do not draw the
        // panel.
        ModelAnimation.isShow = true;
        modelAnimation.Play("stand,load_assault", 0.5f);
        Frames(1f / 30);
        // The newlines on both sides make this match a whole panel line, so a fade time such as
        // 0.55 would not pass.
        Assert.Contains("\nsaveFadeTime:0.5\n", string.Join("\n", GUI.Shown));
        // An empty name is a clip the model lacks; the next combination puts a clip in its slot.
        modelAnimation.Play("stand,,load_assault");
        modelAnimation.Play("stand,aim_assault,load_assault");
        Frames(0.5f);
        ModelAnimation.isShow = false;
        Assert.True(animation["aim_assault"].enabled);
        EngineLoop.Reset();
    }

    [Fact]
    public void TestScriptClearsAITypesAndDisablesListedPoints()
    {
        // The waypoint list is static; emptying it first means only this scene's points are
        // counted.
        EnemyWayPoint.waypoints = new UnityScript.Lang.Array();
        Open("TestScript");
        EnemyWayPoint[] points = EnemyWayPoint.waypoints.ToBuiltin(typeof(EnemyWayPoint)).Cast<EnemyWayPoint>().ToArray();
        Assert.Equal(8, points.Length);
        Assert.All(points, p => Assert.Equal(0, p.flags_AI_Type & (int)EnemyAI_Type.AWAKE));
        // Point 1 is switched off and every other point stays active.
        Assert.All(points, p => Assert.Equal(p.pointID != 1, p.gameObject.activeSelf));
        EngineLoop.Reset();
    }

    static EnemyWayPoint Point(int id, int step)
    {
        // The name is the id, a dash and the step, so Point(72, 0) is named 72-0, the name the
        // check's error line carries.
        EnemyWayPoint point = new GameObject(id + "-" + step).AddComponent<EnemyWayPoint>();
        point.pointID = id;
        point.stepID = step;
        point.note = "";
        return point;
    }

    [Fact]
    public void TheWaypointCheckGoesOverEveryPointOfTheScene()
    {
        Open("TestScript");
        // A two-way way of step 0 alone; a two-way step of a way enabled from sub-level 9 on; a
        // shield's point whose shield AI mask holds no shield AI (8 is AWAKE only for the others).
        EnemyWayPoint alone = Point(70, 0), late = Point(71, 1), shield = Point(72, 0);
        alone.TwoWay_Support = late.TwoWay_Support = true;
        late.enableLevel = 9;
        shield.flags_NpcType = (int)NPC_TYPE.SHIELD;
        shield.flags_AI_Type_Shield = (int)EnemyAI_Type.AWAKE;
        var log = new List<string>();
        // The check's log lines are collected; the finally puts console output back even if the
        // check throws.
        Debug.Output = log.Add;
        try { alone.TestAllWaypoints(); }
        finally { Debug.Output = Console.WriteLine; }
        // A two-way way that has only step 0 loses its two-way flag.
        Assert.False(alone.TwoWay_Support);
        Assert.Contains("Error: Error! 無法解析出可用的AI種類 : 72-0", log);
        // The last line is the end marker, so the check ran through every point.
        Assert.Equal("Error: 檢查結束", log[^1]);
        EngineLoop.Reset();
    }
}
