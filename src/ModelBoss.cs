/*
 * Equips a boss with per-attack-step animator controllers and weapons read from
 * LevelData.bossStepEquip[bossIdx], and switches between them. Start fetches the body and animator
 * components and, when the boss index is in range, sizes attackStepEquip to the step table and
 * calls init. init builds one AttackStepEquip per step: step 0 reuses whatever the body already
 * holds, and later steps load a controller and instantiate weapon prefabs. setStepEquip hides the
 * weapons of the steps and applies the chosen step's controller, dummies and weapons to the body.
 * outShow spawns an entrance object that flies in and is handed this boss.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ModelBoss : MonoBehaviour
{
	/// <summary>
	/// Row index into LevelData.bossStepEquip; when it is not below that table's length, Start
	/// leaves attackStepEquip as it is and skips init.
	/// </summary>
	public int bossIdx;

	public AttackStepEquip[] attackStepEquip;

	[HideInInspector]
	public ModelBodyAnimator bodyScript;

	[HideInInspector]
	public ModelAnimator animatorScript;

	/// <summary>
	/// Each weapon instantiated by createRightWeapon is appended here; the shown code only adds to
	/// these lists.
	/// </summary>
	private UnityScript.Lang.Array rightWeaponArray = new UnityScript.Lang.Array();

	private UnityScript.Lang.Array leftWeaponArray = new UnityScript.Lang.Array();

	public GameObject outShowObj;

	[HideInInspector]
	public Transform defaultWeaponDummyR;

	[HideInInspector]
	public Transform defaultWeaponDummyL;

	/// <summary>
	/// Alternate attach point for steps whose useDummyIdx is 1; when it is unset, such a step's
	/// weapons get no parent.
	/// </summary>
	public Transform otherWeaponDummyR;

	public Transform otherWeaponDummyL;

	/// <summary>
	/// Set at the top of init. Start skips all setup once it is true, so a caller that runs init
	/// itself must first assign bodyScript and size attackStepEquip.
	/// </summary>
	[HideInInspector]
	public bool isInit;

	public virtual void Start()
	{
		if (!isInit)
		{
			bodyScript = GetComponent<ModelBodyAnimator>();
			animatorScript = GetComponent<ModelAnimator>();
			if (bossIdx < LevelData.bossStepEquip.Length)
			{
				attackStepEquip = new AttackStepEquip[LevelData.bossStepEquip[bossIdx].Length];
				init();
			}
		}
	}

	public virtual void init()
	{
		isInit = true;
		// The body's own hand dummies are captured once here, and setStepEquip restores them for
		// steps with useDummyIdx 0.
		defaultWeaponDummyR = bodyScript.getRightDummyTF();
		defaultWeaponDummyL = bodyScript.getLeftDummyTF();
		for (int i = 0; i < attackStepEquip.Length; i++)
		{
			int[] stepEquip = LevelData.bossStepEquip[bossIdx][i];
			attackStepEquip[i] = new AttackStepEquip();
			attackStepEquip[i].useDummyIdx = stepEquip[LevelData.BOSS_S_E_DUMMY_IDX];
			// Step 0 is the boss's starting loadout, so it records the body's current controller
			// and weapons instead of loading anything.
			if (i > 0)
			{
				GameObject weaponPrefab = null;
				GameObject weapon = null;
				ModelWeaponBase weaponScript = null;
				// setStepEquip only applies this controller when the table's controller index is
				// not -1.
				attackStepEquip[i].controller = (RuntimeAnimatorController)Resources.Load(AnimatorData.getAnimatorControllerPath(stepEquip[LevelData.BOSS_S_E_CTL_IDX]));
				// A weapon index of -1 means the hand is empty for this step; otherwise the prefab
				// path is gunResPath followed by the EQUIPLIST name.
				if (stepEquip[LevelData.BOSS_S_E_R_WEAPON_IDX] != -1)
				{
					weaponPrefab = (GameObject)Resources.Load(bodyScript.gunResPath + LevelData.EQUIPLIST[stepEquip[LevelData.BOSS_S_E_R_WEAPON_IDX]], typeof(GameObject));
					weapon = createRightWeapon(weaponPrefab);
					attackStepEquip[i].weaponR = weapon;
					weaponScript = weapon.GetComponent<ModelWeaponBase>();
					weaponScript.setModelBodyScript(bodyScript);
					// Hidden weapons are deactivated and left unparented. Visible ones are
					// parented to the dummy chosen by useDummyIdx and snapped to its origin; if no
					// matching dummy exists, no parent is set and the zeroed local transform is in
					// world space.
					if (stepEquip[LevelData.BOSS_S_E_WEAPON_HIDE] == 1)
					{
						weapon.SetActive(false);
					}
					else
					{
						if (otherWeaponDummyR && attackStepEquip[i].useDummyIdx == 1)
						{
							weapon.transform.parent = otherWeaponDummyR;
						}
						else if (defaultWeaponDummyR && attackStepEquip[i].useDummyIdx == 0)
						{
							weapon.transform.parent = defaultWeaponDummyR;
						}
						weapon.transform.localPosition = Vector3.zero;
						weapon.transform.localRotation = Quaternion.identity;
					}
				}
				// Same steps as the right hand, using the left-hand dummies and weapon list.
				if (stepEquip[LevelData.BOSS_S_E_L_WEAPON_IDX] != -1)
				{
					weaponPrefab = (GameObject)Resources.Load(bodyScript.gunResPath + LevelData.EQUIPLIST[stepEquip[LevelData.BOSS_S_E_L_WEAPON_IDX]], typeof(GameObject));
					weapon = createLeftWeapon(weaponPrefab);
					attackStepEquip[i].weaponL = weapon;
					weaponScript = weapon.GetComponent<ModelWeaponBase>();
					weaponScript.setModelBodyScript(bodyScript);
					if (stepEquip[LevelData.BOSS_S_E_WEAPON_HIDE] == 1)
					{
						weapon.SetActive(false);
					}
					else
					{
						if (otherWeaponDummyL && attackStepEquip[i].useDummyIdx == 1)
						{
							weapon.transform.parent = otherWeaponDummyL;
						}
						else if (defaultWeaponDummyL && attackStepEquip[i].useDummyIdx == 0)
						{
							weapon.transform.parent = defaultWeaponDummyL;
						}
						weapon.transform.localPosition = Vector3.zero;
						weapon.transform.localRotation = Quaternion.identity;
					}
				}
			}
			else
			{
				attackStepEquip[i].controller = bodyScript.getAnimatorController();
				attackStepEquip[i].weaponR = bodyScript.getRightWeaponGO();
				attackStepEquip[i].weaponL = bodyScript.getLeftWeaponGO();
				if (stepEquip[LevelData.BOSS_S_E_WEAPON_HIDE] == 1)
				{
					attackStepEquip[i].weaponR.SetActive(false);
					attackStepEquip[i].weaponL.SetActive(false);
				}
			}
		}
	}

	public virtual GameObject createRightWeapon(GameObject _go)
	{
		GameObject result = Instantiate(_go);
		// The clone keeps the prefab's name instead of Unity's "(Clone)" suffix.
		result.name = _go.name;
		rightWeaponArray.Add(result);
		return result;
	}

	public virtual GameObject createLeftWeapon(GameObject _go)
	{
		GameObject result = Instantiate(_go);
		result.name = _go.name;
		leftWeaponArray.Add(result);
		return result;
	}

	/// <summary>
	/// Switches the boss to step _idx. Weapons are only deactivated here when they have a parent,
	/// so weapons that init left unparented keep their current active state. An _idx past the last
	/// step returns after this hiding and changes nothing else.
	/// </summary>
	public virtual void setStepEquip(int _idx)
	{
		for (int i = 0; i < attackStepEquip.Length; i++)
		{
			if (attackStepEquip[i].weaponR && attackStepEquip[i].weaponR.transform.parent != null)
			{
				attackStepEquip[i].weaponR.SetActive(false);
			}
			if (attackStepEquip[i].weaponL && attackStepEquip[i].weaponL.transform.parent != null)
			{
				attackStepEquip[i].weaponL.SetActive(false);
			}
		}
		if (_idx >= attackStepEquip.Length)
		{
			return;
		}
		// A controller index of -1 keeps the body's current controller and animator data.
		int controllerIdx = LevelData.bossStepEquip[bossIdx][_idx][LevelData.BOSS_S_E_CTL_IDX];
		if (controllerIdx != -1)
		{
			bodyScript.setAnimatorController(attackStepEquip[_idx].controller);
			animatorScript.initAnimatorData(AnimatorData.getAnimatorData(controllerIdx), controllerIdx);
			animatorScript.resetData();
		}
		int weaponCount = 0;
		// The body's hand dummies follow the step's useDummyIdx; a missing alternate or default
		// dummy leaves the body's current one in place.
		if (attackStepEquip[_idx].useDummyIdx == 1)
		{
			if (otherWeaponDummyR)
			{
				bodyScript.setRightDummyTF(otherWeaponDummyR);
			}
			if (otherWeaponDummyL)
			{
				bodyScript.setLeftDummyTF(otherWeaponDummyL);
			}
		}
		else
		{
			if (defaultWeaponDummyR)
			{
				bodyScript.setRightDummyTF(defaultWeaponDummyR);
			}
			if (defaultWeaponDummyL)
			{
				bodyScript.setLeftDummyTF(defaultWeaponDummyL);
			}
		}
		if (LevelData.bossStepEquip[bossIdx][_idx][LevelData.BOSS_S_E_R_WEAPON_IDX] == -1)
		{
			bodyScript.setRightWeaponEmpty();
		}
		else
		{
			attackStepEquip[_idx].weaponR.SetActive(true);
			// handKind ends as Right if only the right hand is armed, Left if only the left, and
			// TwoHand when both are, because the left branch overwrites Right and a count of 2
			// overwrites Left. With neither hand armed, it keeps its previous value.
			bodyScript.handKind = HandKind.Right;
			bodyScript.setBossRightWeaponGO(attackStepEquip[_idx].weaponR);
			weaponCount++;
		}
		if (LevelData.bossStepEquip[bossIdx][_idx][LevelData.BOSS_S_E_L_WEAPON_IDX] == -1)
		{
			bodyScript.setLeftWeaponEmpty();
		}
		else
		{
			attackStepEquip[_idx].weaponL.SetActive(true);
			bodyScript.handKind = HandKind.Left;
			bodyScript.setBossLeftWeaponGO(attackStepEquip[_idx].weaponL);
			weaponCount++;
		}
		if (weaponCount == 2)
		{
			bodyScript.handKind = HandKind.TwoHand;
		}
	}

	public virtual void outShow()
	{
		// After outShow's adjustments, this default makes the entrance start at (-8.53, 8,
		// -29.15).
		outShow(new Vector3(-4.7f, 10f, -10f));
	}

	public virtual void outShow(Vector3 _pos)
	{
		if (!outShowObj)
		{
			return;
		}
		ModelHP hpScript = GetComponent<ModelHP>();
		// Hurt status is turned off for the entrance, and this method does not restore it.
		hpScript.setHurtStatus(false);
		GameObject entrance = Instantiate(outShowObj);
		entrance.transform.position = _pos;
		Vector3 position = entrance.transform.position;
		// The y of _pos is ignored. The entrance is forced to height 8, then moved 3.83 down x and
		// 19.15 down z, e.g. (0, 0, 0) becomes (-3.83, 8, -19.15).
		entrance.transform.position = new Vector3(position.x, 8f, position.z);
		position = entrance.transform.position;
		entrance.transform.position = new Vector3(position.x - 3.83f, position.y, position.z);
		position = entrance.transform.position;
		entrance.transform.position = new Vector3(position.x, position.y, position.z - 19.15f);
		// outShowObj needs a Rigidbody; the entrance is launched toward positive x and z from its
		// offset start.
		entrance.GetComponent<Rigidbody>().velocity = new Vector3(3f, 0f, 15f);
		OutShow outShowScript = entrance.GetComponent<OutShow>();
		if (outShowScript)
		{
			// The spawned OutShow is given this boss's GameObject.
			outShowScript.outObj = base.gameObject;
		}
	}
}
