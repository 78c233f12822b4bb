/*
 * A test loader that configures a character already in the scene, or spawns new ones from
 * Resources, through ModelBodyAnimator and ModelAnimator. Awake sets the model, texture and
 * animator indexes, the player flag and the weapons on saveCharacterObj, and can attach a GUITest
 * wired to it. Start then points that character's ModelAnimator at target. The two LoadModelPrefab
 * overloads instantiate a prefab by path, apply indexes and a weapon, and return the new object or
 * null.
 */
using UnityEngine;

[System.Serializable]
public class TestLoadCharacterAnimator : MonoBehaviour
{
	public GameObject saveCharacterObj;
	
	public int modexIdx;
	public int textureIdx;
	public int animatorIdx;
	
	/// <summary>
	/// -1 means no weapon in that hand; other values index WeaponNameIdxList, from 0 to 6.
	/// </summary>
	public int weaponNameIdxRight = -1;
	public int weaponNameIdxLeft = -1;
	
	public Transform target;
	
	public bool isPlayer = false;
	
	public bool isUseGUITest = false;
	
	public string[] WeaponNameIdxList = new string[] {"weapon_m4a1", "weapon_remington700", "weapon_ak47", "weapon_m67", "weapon_shield", "weapon_Walther_p38" ,"weapon_m4a1" };
	public string[] AnimatorIdxLIST = new string[] {"Assault", "Hostage", "Snipe", "Animal", "Pistol", "Machine", "Shotgun", "Grenade", "Mgl", "Kidnapper", "HostageKidnapped", "Shield", "M134"};


    /// <summary>
    /// Each row is a prefab name under Prefab/npc/ followed by three boxed ints used as model,
    /// texture and animator indexes; the second LoadModelPrefab overload unboxes them with int
    /// casts, so they must stay int.
    /// </summary>
    [System.NonSerialized]
    public static object[][] ATESTMODELLIST = new object[][]{new object[]{"character_01_assault", 0, 0, 0}, new object[]{"character_01_snipe", 0, 0, 2}, new object[]{"character_01_assault", 1, 0, 0}, new object[]{"character_01_pistol", 1, 0, 0}, new object[]{"character_01_assault", 2, 0 ,0}, new object[]{"character_01_assault", 2, 1, 0}, new object[]{"character_01_assault", 3, 0 ,0}, new object[]{"character_01_grenade", 3, 0, 0}};

	void Awake()
	{

		if (saveCharacterObj != null)
		{
			ModelBodyAnimator bodyScript = saveCharacterObj.GetComponent<ModelBodyAnimator>();
			bodyScript.SetModelIndex(modexIdx, textureIdx, animatorIdx);
			bodyScript.isPlayer = isPlayer;
			
			ModelAnimator modelAnimator = saveCharacterObj.GetComponent<ModelAnimator>();
			if (modelAnimator)
				modelAnimator.onGUIDebug = true;

			bodyScript.SetWeaponName("prefab/weapons/", weaponNameIdxRight == -1 ? string.Empty : WeaponNameIdxList[weaponNameIdxRight], weaponNameIdxLeft == -1 ? string.Empty : WeaponNameIdxList[weaponNameIdxLeft]);
			
			if(isUseGUITest)
			{
				GUITest gui = saveCharacterObj.AddComponent<GUITest>();
				gui.bodyScript = bodyScript;
				// With no target set, the GUITest aims at this loader's own transform.
				if (target == null)
					gui.target = transform;
				else
					gui.target =target;
			}
		}
	}

	void Start()
	{
		if (target)
		{
			ModelAnimator modelAnimator = saveCharacterObj.GetComponent<ModelAnimator>();
			// Falls back to the Animator on the ModelAnimator's own object when none is assigned.
			if (modelAnimator && !modelAnimator.animator)
				modelAnimator.animator = modelAnimator.GetComponent<Animator>();
			
			if (modelAnimator)
			{
				modelAnimator.SetLookAtTarget(target);
				modelAnimator.SetLookAtTarget(true);
			}
		}
	}

	void Update()
	{
	}
	
	public GameObject LoadModelPrefab(string file_name, int model_idx, int texture_idx, string equip_path, string equip_name, string dynamic_animation)
	{
		Object prefab = Resources.Load(file_name);
		GameObject obj = prefab ? (GameObject)Instantiate(prefab) : null;
		if (obj != null)
		{
			ModelBodyAnimator bodyScript = obj.GetComponent<ModelBodyAnimator>();
			// The animator index is fixed at 2 here, whatever prefab is loaded.
			bodyScript.SetModelIndex(model_idx, texture_idx, 2);
			bodyScript.SetWeaponName(equip_path, equip_name);
		}
		else if (Debug.isDebugBuild)
			Debug.LogError("LoadModelPrefab : " + file_name + "  is Empty!");
		// Returns null when the resource is missing; the error is logged only in debug builds.
		return obj;
	}
	
	public GameObject LoadModelPrefab(object[] model, string equip_name)
	{
		// model uses the ATESTMODELLIST layout: name, then three int indexes.
		Object prefab = Resources.Load("Prefab/npc/" + model[0]);
		GameObject modelObj = prefab ? (GameObject)Instantiate(prefab) : null;
		if (modelObj != null)
		{
			ModelBodyAnimator bodyScript = modelObj.GetComponent<ModelBodyAnimator>();
			bodyScript.SetModelIndex((int)model[1], (int)model[2], (int)model[3]);
			bodyScript.SetWeaponName("Prefab/weapons/", equip_name);

			ModelAnimator modelAnimator = modelObj.GetComponent<ModelAnimator>();
			modelAnimator.onGUIDebug = true;
		}
		else if (Debug.isDebugBuild)
			Debug.LogError("LoadModelPrefab : " + "Prefab/npc/" + model[0] + "  is Empty!");
		return modelObj;
	}
}
