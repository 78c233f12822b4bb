/// <summary>
/// The animator controllers the models play with. An index names a controller (its Resources path)
/// and the actions it can play; LevelData's weapon rows, NPC slots and boss steps hold these indices.
/// </summary>
public static class AnimatorData
{
	public static int Hostage = 1;
	public static int House = 13;

	/// <summary>The controllers, in index order: Assault 0, Hostage 1, Snipe 2 ... M134 12, House 13.</summary>
	static string[] controllerNames = new string[] {
		"Assault", "Hostage", "Snipe", "Animal", "Pistol", "Machine", "Shotgun", "Grenade", "Mgl", "Kidnapper", "HostageKidnapped", "Shield", "M134", "House",
	};

	static string[] weaponActions = new string[] { "Idle", "Aim", "Shot", "Reload", "Load", "Hurt1", "Hurt2", "Die1", "Die2", "Giddy", "Lift", "Walk", "Run" };

	/// <summary>[index] the actions the controller plays; the looping ones are listed in loopActions.</summary>
	static string[][] actions = new string[][] {
		weaponActions,
		new string[] { "Idle", "Walk", "Run", "Wave", "Scare", "Thank", "Die1", "Die2", "Giddy", "Lift" },
		weaponActions,
		new string[] { "Idle", "Walk", "Run", "Fly", "Die1" },
		weaponActions,
		weaponActions,
		weaponActions,
		weaponActions,
		weaponActions,
		new string[] { "Idle", "Reload", "Aim", "Shot", "Hurt1", "Hurt2", "Die1", "Die2", "Giddy", "Lift", "Hostage Die" },
		new string[] { "Idle", "Scare", "Die1", "Die2", "Giddy", "Lift" },
		new string[] { "Idle", "Aim", "Walk Right", "Walk Left", "Shot", "Hurt1", "Hurt2", "Die1", "Die2", "Giddy", "Lift" },
		weaponActions,
		new string[] { "Drunk", "Gavin" },
	};

	static string[] loopActions = new string[] { "Idle", "Aim", "Walk", "Run", "Fly", "Scare", "Giddy", "Walk Right", "Walk Left", "Drunk", "Gavin" };

	/// <summary>The Resources path of a controller; "" for -1 (keep the current one) or an unknown index.</summary>
	public static string getAnimatorControllerPath(int index)
	{
		if (index < 0 || index >= controllerNames.Length) return string.Empty;
		return "Animator/" + controllerNames[index];
	}

	/// <summary>
	/// The actions of a controller, one set each: played on layer 0 through the Animator parameter
	/// and state of the same name; a looping action is not one-time. Empty for an unknown index.
	/// </summary>
	public static MyAnimatorListSet[] getAnimatorData(int index)
	{
		if (index < 0 || index >= actions.Length) return new MyAnimatorListSet[0];
		string[] names = actions[index];
		MyAnimatorListSet[] sets = new MyAnimatorListSet[names.Length];
		for (int i = 0; i < names.Length; i++)
			sets[i] = new MyAnimatorListSet(names[i], 0, false, System.Array.IndexOf(loopActions, names[i]) < 0, new string[] { names[i] }, new string[0], new string[] { names[i] });
		return sets;
	}
}
