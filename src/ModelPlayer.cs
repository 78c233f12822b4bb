using UnityEngine;

/// <summary>
/// The player's character: its weapon slots (0 primary, 1 secondary, 2 grenade), switching between
/// them, the time between shots and the reload time of each, its entry into the level and its dead
/// body. The shots themselves and the ammo are InputControl's.
/// </summary>
[System.Serializable]
public class ModelPlayer : MonoBehaviour
{
	public GameObject[] weaponGOs = new GameObject[3];
	public RuntimeAnimatorController[] weaponControllers = new RuntimeAnimatorController[3];

	private int weaponMode;
	private InputControl inputCtlScript;
	private string characterName;
	private bool[] isShotgun = new bool[3];
	private bool[] isFireLoad = new bool[3];
	private float[] reloadTime = new float[3];
	private float[] loadTime = new float[3];
	private int[] animatorDataIdx = new int[3];

	private ModelBodyAnimator bodyScript;
	private ModelAnimator animatorScript;
	private GameObject deadRagdoll;

	// the time left before the next shot, and before the reload ends (-1: not reloading)
	private float loadTimeLeft;
	private float reloadTimeLeft = -1;

	public virtual void Awake()
	{
		checkScripts();
	}

	public virtual void checkScripts()
	{
		if (bodyScript == null) bodyScript = GetComponent<ModelBodyAnimator>();
		if (animatorScript == null) animatorScript = GetComponent<ModelAnimator>();
	}

	public virtual void Update()
	{
		if (loadTimeLeft > 0) loadTimeLeft -= Time.deltaTime;
		if (reloadTimeLeft >= 0)
		{
			reloadTimeLeft -= Time.deltaTime;
			if (reloadTimeLeft < 0)
			{
				if (bodyScript) bodyScript.weaponAddBullet();
				playAction("Aim");
				if (inputCtlScript) inputCtlScript.reloadFinished(weaponMode);
			}
		}
	}

	public virtual void setWeaponMode(int _mode)
	{
		checkScripts();
		if (bodyScript && _mode != weaponMode && weaponGOs[_mode])
		{
			if (weaponGOs[weaponMode]) weaponGOs[weaponMode].SetActive(false);
			weaponGOs[_mode].SetActive(true);
			bodyScript.hangWeapon(weaponGOs[_mode], bodyScript.getRightDummyTF());
			if (weaponControllers[_mode]) bodyScript.setAnimatorController(weaponControllers[_mode]);
			bodyScript.setAnimatorDataIdx(animatorDataIdx[_mode]);
		}
		weaponMode = _mode;
		reloadTimeLeft = -1;
		loadTimeLeft = 0;
	}

	public virtual int getWeaponMode()
	{
		return weaponMode;
	}

	public virtual void setInputCtlScript(InputControl _script)
	{
		inputCtlScript = _script;
	}

	public virtual void setCharacterName(string _name)
	{
		characterName = _name;
	}

	public virtual string getCharacterName()
	{
		return characterName;
	}

	public virtual void setIsShotgun(int _idx, bool _value) { isShotgun[_idx] = _value; }
	public virtual bool getIsShotgun() { return isShotgun[weaponMode]; }
	public virtual void setIsFireLoad(int _idx, bool _value) { isFireLoad[_idx] = _value; }
	public virtual void setReloadTime(int _idx, float _time) { reloadTime[_idx] = _time; }
	public virtual float getReloadTime() { return reloadTime[weaponMode]; }
	public virtual void setLoadTime(int _idx, float _time) { loadTime[_idx] = _time; }

	/// <summary>
	/// Set-up of the current slot with its animator data; slot 0's weapon is the one the model
	/// already holds.
	/// </summary>
	public virtual void init(int _animatorDataIdx)
	{
		checkScripts();
		animatorDataIdx[weaponMode] = _animatorDataIdx;
		if (weaponMode == 0 && bodyScript)
		{
			weaponGOs[0] = bodyScript.getRightWeaponGO();
			weaponControllers[0] = bodyScript.getAnimatorController();
		}
	}

	public virtual ModelWeaponBase getWeapon()
	{
		return weaponGOs[weaponMode] ? weaponGOs[weaponMode].GetComponent<ModelWeaponBase>() : null;
	}

	public virtual bool canFire()
	{
		return reloadTimeLeft < 0 && loadTimeLeft <= 0;
	}

	/// <summary>One shot: false while reloading or before the weapon is loaded again.</summary>
	public virtual bool Fire()
	{
		if (!canFire()) return false;
		loadTimeLeft = loadTime[weaponMode];
		playAction("Shot");
		ModelWeaponBase weapon = getWeapon();
		if (weapon) weapon.Fire();
		if (isFireLoad[weaponMode] && weapon) weapon.Load();
		return true;
	}

	/// <summary>Starts a reload; false for a weapon that never reloads or one already reloading.</summary>
	public virtual bool Reload()
	{
		if (reloadTime[weaponMode] < 0 || reloadTimeLeft >= 0) return false;
		reloadTimeLeft = reloadTime[weaponMode];
		playAction("Reload");
		return true;
	}

	public virtual bool isReloading()
	{
		return reloadTimeLeft >= 0;
	}

	/// <summary>The player's dead body, made once and kept hidden until the player dies.</summary>
	public virtual void createPlayerDeadRagdoll()
	{
		if (deadRagdoll != null) return;
		deadRagdoll = ModelRagdoll.createDeadBody(gameObject, gameObject.name);
		if (deadRagdoll != null)
		{
			deadRagdoll.name = gameObject.name + "_D";
			deadRagdoll.SetActive(false);
		}
	}

	/// <summary>The player dies: the model gives way to its dead body.</summary>
	public virtual void setDead()
	{
		createPlayerDeadRagdoll();
		if (deadRagdoll)
		{
			deadRagdoll.transform.position = transform.position;
			deadRagdoll.transform.rotation = transform.rotation;
			deadRagdoll.SetActive(true);
		}
		if (bodyScript) bodyScript.setDeadAnimator();
	}

	/// <summary>A revive: the model is back in place of its dead body.</summary>
	public virtual void setRevival()
	{
		if (deadRagdoll) deadRagdoll.SetActive(false);
		if (bodyScript) bodyScript.setRrevivalAnimator();
		playAction("Aim");
	}

	/// <summary>The player's entry into the level: to its place, then aiming.</summary>
	public virtual void inShow(bool _isDynamic, Vector3 _pos)
	{
		transform.localPosition = _pos;
		playAction(_isDynamic ? "Run" : "Aim");
	}

	public virtual void playAction(string _name)
	{
		checkScripts();
		if (animatorScript) animatorScript.Play(_name);
	}
}
