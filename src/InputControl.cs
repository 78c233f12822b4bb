using System;
using UnityEngine;

/// <summary>
/// The player's controls in a level: a touch on the screen moves the crosshair (AimControl) and the
/// body's aim (LookAtControl); the weapon buttons fire, reload and switch weapons. A shot takes a
/// bullet from the clip, spreads by AccuracyControl and is cast as a ray from the main camera into
/// WeaponsManager.HitGameObject, hit by hit from the nearest, until the bullet's force is spent.
/// </summary>
[System.Serializable]
public class InputControl : MonoBehaviour
{
	public const int BUTTON_FIRE = 0;
	public const int BUTTON_RELOAD = 1;
	public const int BUTTON_CHANGE_WEAPON = 2;
	public const int BUTTON_GRENADE = 4;

	public AimControl aimCtrScript;
	public AccuracyControl accuracyCtrScript;
	public LookAtControl lookAtCtrScript;
	public WeaponsManager weaponMgrScript;
	public GameControlBase gameControl;
	/// <summary>0 fire, 1 reload, 2 change weapon, 4 grenade, 6 skill.</summary>
	public GameObject[] weaponButton = new GameObject[7];
	public UILabel bulletText;
	public LayerMask layerMask = ~((1 << 2) | (1 << 5) | (1 << 8));
	public float shotDistance = 100;
	public float kinetic = 100;
	public float kineticReduction = 1;
	public float damageRate = 1;
	public float headDamageRate = 2;
	public float hitFlyPow = 300;

	private bool isPause = true;
	private bool isAimPause;
	private bool isFirePressed;
	private bool isRelative;
	private Vector2 crosshairPos;
	private int weaponMode;
	private ModelPlayer playerScript;
	private PlayerInfo playerInfo;

	public virtual void Start()
	{
		playerInfo = ConstInstance.playerInfo;
		setControlMode();
		for (int i = 0; i < weaponButton.Length; i++)
			if (weaponButton[i])
			{
				UIEventListener.Get(weaponButton[i]).onPress = onButton;
			}
	}

	/// <summary>No control, and no crosshair, while paused.</summary>
	public virtual void Pause()
	{
		isPause = true;
		isFirePressed = false;
		if (aimCtrScript) aimCtrScript.showAim(false);
	}

	public virtual void Resume()
	{
		isPause = false;
		if (!isAimPause) showAim();
	}

	public virtual void showAim()
	{
		if (aimCtrScript == null) return;
		aimCtrScript.showAim(true);
		crosshairPos = new Vector2(Screen.width / 2, Screen.height / 2);
		aimCtrScript.setPosition(crosshairPos, false);
	}

	public virtual void PauseAim()
	{
		isAimPause = true;
		if (aimCtrScript) aimCtrScript.showAim(false);
	}

	public virtual void ResumeAim()
	{
		isAimPause = false;
		if (!isPause) showAim();
	}

	/// <summary>After the pause menu: the buttons start released, and the control mode is the options' one.</summary>
	public virtual void setControlMode()
	{
		isFirePressed = false;
		isRelative = ConstInstance.GameSettings[(int)GameSetting.ControlMode] == (int)Game_Control.Relative;
	}

	/// <summary>0..2 by screen size: which size of focus ring the tutorial draws.</summary>
	public virtual int getDPILevel()
	{
		if (Screen.height < 480) return 0;
		if (Screen.height < 1080) return 1;
		return 2;
	}

	public virtual int getWeaponMode()
	{
		return weaponMode;
	}

	public virtual ModelPlayer getPlayerScript()
	{
		if (playerScript == null && gameControl) playerScript = gameControl.getPlayerScript();
		return playerScript;
	}

	/// <summary>A slot with no weapon cannot be held: back to the primary.</summary>
	public virtual void checkWeaponMode()
	{
		if (ConstInstance.playerInfo.EquipmentIndex[weaponMode] == -1) setWeaponMode(0);
		else setWeaponMode(weaponMode);
	}

	public virtual void setWeaponMode(int _mode)
	{
		if (_mode != weaponMode) ConstInstance.missionEventAct[MissionData.MISSION_EVENT_CHANGE_WEAPON]++;
		weaponMode = _mode;
		if (getPlayerScript()) playerScript.setWeaponMode(_mode);
		setAimData();
		checkBullet(false);
	}

	/// <summary>The crosshair's spread and recoil of the weapon held.</summary>
	public virtual void setAimData()
	{
		if (accuracyCtrScript == null) return;
		int eid = ConstInstance.getLevelDataEquipmentID(weaponMode);
		int idx = ConstInstance.getEquipmentIndex(weaponMode);
		int accuracy = UnityScript.Lang.UnityBuiltins.parseInt(LevelData.ItemFullData[weaponMode][eid][LevelData.ATTRIBUTE_ACCURACY]);
		int recoil = LevelData.getWeaponDataRecoil(weaponMode, eid, ConstInstance.getStoreItemDataRecoil(weaponMode, idx));
		accuracyCtrScript.SetAimData(!LevelData.getWeaponIsFireLoad(weaponMode, eid), 10 - Mathf.Clamp(accuracy / 10, 0, 10), 2, 100, recoil, 1, 120, 0.1f);
	}

	/// <summary>
	/// Shows the ammo of the weapon held; an empty clip with bullets left reloads (at the start
	/// too when isStart).
	/// </summary>
	public virtual void checkBullet(bool isStart)
	{
		PlayerInfo info = ConstInstance.playerInfo;
		if (bulletText) bulletText.text = info.bulletCurrentCount[weaponMode] + "/" + info.bulletCurrentTotal[weaponMode];
		if (info.bulletCurrentCount[weaponMode] <= 0 && info.bulletCurrentTotal[weaponMode] > 0) doReload();
	}

	public virtual void onButton(GameObject go, bool isPressed)
	{
		if (isPressed) onButtonPress(go);
		else onButtonRelease(go);
	}

	public virtual void onButtonPress(GameObject go)
	{
		if (isPause) return;
		int idx = Array.IndexOf(weaponButton, go);
		if (idx == BUTTON_FIRE)
		{
			isFirePressed = true;
			doShot();
		}
		else if (idx == BUTTON_RELOAD) doReload();
		else if (idx == BUTTON_CHANGE_WEAPON) doChangeWeapon();
		else if (idx == BUTTON_GRENADE) doThrowGrenade();
	}

	public virtual void onButtonRelease(GameObject go)
	{
		if (Array.IndexOf(weaponButton, go) == BUTTON_FIRE) isFirePressed = false;
	}

	public virtual void Update()
	{
		if (isPause) return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// Touch: the crosshair is where the finger is. Relative: the finger's movement moves it,
			// scaled by the sensitivity (5, the default, as far as the finger).
			if (!isRelative && (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
				aimAt(touch.position);
			else if (isRelative && touch.phase == TouchPhase.Moved)
				aimAt(crosshairPos + touch.deltaPosition * (ConstInstance.GameSettings[(int)GameSetting.TouchSensitivity] / 5f));
		}
		if (isFirePressed) doShot();
	}

	public virtual void aimAt(Vector2 pos)
	{
		if (isAimPause) return;
		crosshairPos = new Vector2(Mathf.Clamp(pos.x, 0, Screen.width), Mathf.Clamp(pos.y, 0, Screen.height));
		if (aimCtrScript) aimCtrScript.setPosition(crosshairPos);
		if (lookAtCtrScript) lookAtCtrScript.updateDummyPosition(crosshairPos);
	}

	public virtual void doChangeWeapon()
	{
		int next = weaponMode == 0 ? 1 : 0;
		if (ConstInstance.playerInfo.EquipmentIndex[next] == -1) return;
		setWeaponMode(next);
	}

	public virtual void doReload()
	{
		PlayerInfo info = ConstInstance.playerInfo;
		if (info.bulletCurrentTotal[weaponMode] <= 0) return;
		if (getPlayerScript()) playerScript.Reload();
	}

	/// <summary>ModelPlayer's reload has ended: the clip fills from the bullets left.</summary>
	public virtual void reloadFinished(int _mode)
	{
		PlayerInfo info = ConstInstance.playerInfo;
		int eid = ConstInstance.getLevelDataEquipmentID(_mode);
		int magazine = LevelData.getWeaponDataMagazineCount(_mode, eid, ConstInstance.getStoreItemDataMagazineCount(_mode, ConstInstance.getEquipmentIndex(_mode)));
		int count = Mathf.Min(magazine - info.bulletCurrentCount[_mode], info.bulletCurrentTotal[_mode]);
		info.bulletCurrentCount[_mode] += count;
		if (!LevelData.isPistolWeapon(_mode, eid)) info.bulletCurrentTotal[_mode] -= count;
		checkBullet(false);
	}

	/// <summary>One shot, when the weapon is ready and the clip holds a bullet.</summary>
	public virtual bool doShot()
	{
		PlayerInfo info = ConstInstance.playerInfo;
		if (info.bulletCurrentCount[weaponMode] <= 0)
		{
			doReload();
			return false;
		}
		if (getPlayerScript() == null || !playerScript.Fire()) return false;
		if (!gameControl.getAmmoUnlimitedMode()) info.bulletCurrentCount[weaponMode]--;
		gameControl.updateShot();

		Vector2 aimPos = aimCtrScript ? aimCtrScript.aimPos : new Vector2(Screen.width / 2, Screen.height / 2);
		if (accuracyCtrScript)
		{
			accuracyCtrScript.GetAimDeviationPos();
			aimPos += accuracyCtrScript.hitPos;
		}
		int eid = ConstInstance.getLevelDataEquipmentID(weaponMode);
		MissionData.countItemAction(eid, 1, weaponMode == 0 ? MissionData.MISSION_EVENT_USE_WEAPON_B : MissionData.MISSION_EVENT_USE_WEAPON_S);
		int damage = LevelData.getWeaponDataDamage(weaponMode, eid, ConstInstance.getStoreItemDataDamage(weaponMode, ConstInstance.getEquipmentIndex(weaponMode)));
		if (gameControl.getPowerUpMode()) damage = (int)(damage * gameControl.getPowerUpModeNumber());
		gameControl.updateHit(shootRay(Camera.main.ScreenPointToRay(new Vector3(aimPos.x, aimPos.y, 0)), damage));

		if (aimCtrScript) aimCtrScript.setAimStability(aimCtrScript.stabilityRange);
		if (accuracyCtrScript) aimCtrScript.setOffsetPos(accuracyCtrScript.deviationAimPos);
		checkBullet(false);
		return true;
	}

	/// <summary>Casts the bullet; true when it struck something solid.</summary>
	public virtual bool shootRay(Ray ray, int damage)
	{
		RaycastHit[] hits = Physics.RaycastAll(ray, shotDistance, layerMask);
		System.Array.Sort(hits, new RaycastSorter());
		float nowKinetic = kinetic;
		bool isHit = false;
		for (int i = 0; i < hits.Length && nowKinetic > 0; i++)
		{
			// A bullet passes through trigger areas.
			if (hits[i].collider.isTrigger) continue;
			int[] ret = weaponMgrScript.HitGameObject(hits[i], damage, nowKinetic, kinetic, kineticReduction, damageRate, headDamageRate, hitFlyPow, damage);
			if (ret[1] == 1) isHit = true;
			nowKinetic -= ret[0];
			// A drop item shot gives what it holds.
			DropItemObject item = hits[i].collider.GetComponent<DropItemObject>();
			if (item) item.hitItem();
		}
		return isHit;
	}

	/// <summary>
	/// The grenade button: a grenade of slot 2, when one is left, thrown from the camera at what
	/// the crosshair covers (WeaponsManager.ThrowWeapson).
	/// </summary>
	public virtual bool doThrowGrenade()
	{
		PlayerInfo info = ConstInstance.playerInfo;
		if (info.EquipmentIndex[2] == -1 || info.bulletCurrentCount[2] <= 0) return false;
		info.bulletCurrentCount[2]--;
		Vector2 aimPos = aimCtrScript ? aimCtrScript.aimPos : new Vector2(Screen.width / 2, Screen.height / 2);
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(aimPos.x, aimPos.y, 0));
		RaycastHit hit;
		Vector3 target = Physics.Raycast(ray, out hit, shotDistance, layerMask) ? hit.point : ray.GetPoint(60);
		int eid = ConstInstance.getLevelDataEquipmentID(2);
		MissionData.countItemAction(eid, 1, MissionData.MISSION_EVENT_USE_GRENADE, MissionData.MISSION_EVENT_USE_FLASH_G);
		int damage = LevelData.getWeaponDataDamage(2, eid, ConstInstance.getStoreItemDataDamage(2, ConstInstance.getEquipmentIndex(2)));
		weaponMgrScript.ThrowWeapson(target, damage, ray.GetPoint(0.5f), false);
		if (Debug.isDebugBuild) Debug.Log("grenade thrown at " + target + ", " + info.bulletCurrentCount[2] + " left");
		return true;
	}
}
