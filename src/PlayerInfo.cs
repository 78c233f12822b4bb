/*
 * Holds the player's saved wallet, equipment and unlock flags together with per-stage combat
 * statistics. resetGameInfo takes HP from the equipped character's data, reloads ammo through
 * getEquipmentInfo and zeroes the counters, and the update methods add up shots, hits, kills and
 * damage during play. Ammo for slots 0 to 2 is kept as a loaded count plus a reserve, read from
 * ConstInstance.StoreItemData and capped by limits in LevelData.ItemFullData, and
 * updateEquipmentInfo writes what is left back to the store data.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PlayerInfo {


	public float hp = 0;
	public float defent = 0;
	public int kill = 0;								// 擊殺
	public int casualtyCount = 0;						// 犧牲
	public int hitCount = 0;							// 射中
	public int totalShotCount = 0;					// 總攻擊
	public int headShotCount = 0;						// 爆頭

	public int killMoney = 0;
	public int killScore = 0;
	public int casualtyMoney = 0;
	public int casualtyScore = 0;
	/// <summary>
	/// Static, so it is shared by every PlayerInfo and overwritten by each resetGameInfo.
	/// </summary>
	public static float MAX_HP = 100.0f;
	public float totalHurt = 0;
	public int hitItemCount = 0;	
	public int[] bulletCurrentCount = new int[4];
	public int[] bulletCurrentTotal = new int[4];
	public int[] weaponKills = new int[3];
	public int bestHitCombo = 0;
	public int currentHitCombo = 0;
	public int gunDoubleKill = 0;
	public int bombTripleKill = 0;
	public int currentFlashedKillCombo = 0;
	public int bestFlashedKillCombo = 0;
	public int headShotKill = 0;

	public int[] safeHouseItem;

	public int cashDefaultValue = 0;
	public int cash = 0;
	public int coinDefaultValue = 0;
	public int coin = 0;

	public string EquipmentDefaultValue = "15,0,0,0";
	/// <summary>
	/// One entry per equipment slot, where -1 means empty; the ammo methods read only slots 0 to 2.
	/// </summary>
	public int[] EquipmentIndex = new int[] {15, 0, 0, 0};

	public int showHelpCntDefaultValue = 3;
	public int showHelpCnt = 3;

	public bool freeBulletDefaultValue = false;
	public bool freeBullet = false;

	public bool freeGrenadeDefaultValue = false;
	public bool freeGrenade = false;

	public bool vipPackDefaultValue = false;
	public bool vipPack = false;

	public bool unlockAllStagesDefaultValue = false;
	public bool unlockAllStages = false;

	public virtual int[] getResult() {
		// Position matters to callers: hp (rounded), hits, kills, head shots, shots, kill score,
		// kill money, item hits, casualties, casualty score, casualty money.
		return new int[] {Mathf.RoundToInt(hp), hitCount, kill, headShotCount, totalShotCount, killScore, killMoney, hitItemCount, casualtyCount, casualtyScore, casualtyMoney};
	}

	// when player revives or enter stage
	public virtual void resetGameInfo () {
		hp = UnityBuiltins.parseInt(LevelData.ItemFullData[(int)GunShopTabType.CHARACTER][ConstInstance.getLevelDataEquipmentID((int)GunShopTabType.CHARACTER)][LevelData.CHARACTER_HP]);
		// Setting MAX_HP to this full value makes updateHP cap at the current character's HP.
		MAX_HP = hp;
		getEquipmentInfo();
		kill = 0;
		casualtyCount = 0;
		hitCount = 0;
		totalShotCount = 0;
		headShotCount = 0;
		totalHurt = 0;
		killMoney = 0;
		killScore = 0;
		casualtyMoney = 0;
		casualtyScore = 0;
		hitItemCount = 0;	
		weaponKills = new int[3];
		bestHitCombo = 0;
		currentHitCombo = 0;
		gunDoubleKill = 0;
		bombTripleKill = 0;
		currentFlashedKillCombo = 0;
		bestFlashedKillCombo = 0;
		headShotKill = 0;

		safeHouseItem = new int[LevelData.DropItemSafeHouseKindNum];
	}

	public virtual void updateHP(float _hp) {
		// Healing is capped at MAX_HP, but a negative value is not floored at zero.
		hp = Mathf.Min(MAX_HP, hp + _hp);
	}

	public virtual void doReviveUpdateBullet () {
		// Slot 2 gets a supply first; slots 0 and 1 are then refilled below.
		addSupplyBullet(2);
		for(var i=0; i<2; i++) {
			if(EquipmentIndex[i] == -1) continue;
			int magazineCount = LevelData.getWeaponDataMagazineCount(i, ConstInstance.getLevelDataEquipmentID(i), ConstInstance.getStoreItemDataMagazineCount(i, EquipmentIndex[i]));
			// Example with limit 120, magazine 30 and a nonzero cost: loaded 10 plus reserve 50 is
			// 60, which is within 120, so loaded becomes 30 and reserve 120 - 30 = 90; with 30
			// plus 150 it takes the else branch and the reserve becomes 180 - 30 = 150.
			if(LevelData.getWeaponReloadTime(i, ConstInstance.getLevelDataEquipmentID(i), 0) == -1)// no need to reload
				bulletCurrentCount[i] = magazineCount;
			else if (bulletCurrentTotal[i] + bulletCurrentCount[i] <= UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT])) {
				bulletCurrentCount[i] = magazineCount;
				bulletCurrentTotal[i] = UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]);
				if(UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_COST]) != 0)
					bulletCurrentTotal[i] = bulletCurrentTotal[i] - bulletCurrentCount[i];
			}
			else {
				int total = bulletCurrentCount[i] + bulletCurrentTotal[i];
				bulletCurrentCount[i] = magazineCount;
				if(UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_COST]) != 0)
					bulletCurrentTotal[i] = total - magazineCount;
				else
					bulletCurrentTotal[i] = UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]);
			}
		}
	}


	// when player press supply button
	public virtual void addSupplyBullet (int idx) {
		// Slot 2 and weapons with no reload add the supply to the loaded count, the others to the
		// reserve, each capped at 999; a negative index adds nothing.
		if(EquipmentIndex[idx] >= 0)
			if(idx == 2)
				bulletCurrentCount[idx] = Mathf.Min(999, bulletCurrentCount[idx] + UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));
			else if(LevelData.getWeaponReloadTime(idx, ConstInstance.getLevelDataEquipmentID(idx), 0) == -1)// no need to reload
				bulletCurrentCount[idx] = Mathf.Min(999, bulletCurrentCount[idx] + UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));
			else
				bulletCurrentTotal[idx] = Mathf.Min(999, bulletCurrentTotal[idx] + UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));
	}

	public virtual void getEquipmentInfo() {
		// New arrays discard the ammo left from the previous stage.
		bulletCurrentCount = new int[4];
		bulletCurrentTotal = new int[4];
		for(var i=0; i<3; i++) {
			if(Debug.isDebugBuild) Debug.Log ("PlayerInfo getEquipmentInfo() EquipmentIndex[i]=" + EquipmentIndex[i]);
			if(EquipmentIndex[i] != -1) {
				// Stock comes from column 2 of the store data; zero stock leaves both counts at 0.
				bulletCurrentTotal[i] = ConstInstance.StoreItemData[i][ConstInstance.getEquipmentIndex(i)][2];
				if(bulletCurrentTotal[i] != 0) {
					int magazineCount = LevelData.getWeaponDataMagazineCount(i, ConstInstance.getLevelDataEquipmentID(i), ConstInstance.getStoreItemDataMagazineCount(i, ConstInstance.getEquipmentIndex(i)));
					// Magazine 30 with stock 100 loads 30 and keeps 70 in reserve; with stock 20
					// it loads 20 and keeps 0. Pistols get a fixed reserve of 999 instead.
					int count = Mathf.Min(magazineCount - bulletCurrentCount[i], bulletCurrentTotal[i]);
					bulletCurrentCount[i] = bulletCurrentCount[i] + count;
					if(!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i)))
						bulletCurrentTotal[i] = bulletCurrentTotal[i] - count;
					else
						bulletCurrentTotal[i] = 999;
				}
			}
			if(Debug.isDebugBuild) Debug.Log ("PlayerInfo getEquipmentInfo() bullet = " + bulletCurrentCount[i] + "/" + bulletCurrentTotal[i]);
		}
	}

	public virtual bool updateEquipmentInfo () {
		bool needSupply = false;
		for(var i=0; i<3; i++)
			if(EquipmentIndex[i] != -1)
				if(!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i))) {
					// Stock becomes loaded plus reserve, capped at the limit; pistols are not
					// written back, and the result is true if any other weapon is below its limit.
					ConstInstance.StoreItemData[i][ConstInstance.getEquipmentIndex(i)][2] = Mathf.Min(UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]), bulletCurrentTotal[i] + bulletCurrentCount[i]);
					ConstInstance.updateFreeAmmo(i,  ConstInstance.getEquipmentIndex(i));
					if(ConstInstance.StoreItemData[i][ConstInstance.getEquipmentIndex(i)][2] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]))
						needSupply = true;
				}
		return needSupply;
	}

	public virtual bool[] checkSupplyInfo () {
		bool[] needSupply = new bool[3];
		for(var i=0; i<3; i++)
			if(EquipmentIndex[i] != -1)
				if(!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i)))
					if(bulletCurrentTotal[i] + bulletCurrentCount[i] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]))
						needSupply[i] = true;
		// Indexes are reused: 1 means slot 0 or 1 needs ammo, 0 means HP is below MAX_HP, and 2
		// keeps slot 2's own result.
		needSupply[1] = needSupply[0] || needSupply[1];
		needSupply[0] = hp < MAX_HP;
		return needSupply;
	}

	public virtual void updatePlayerCash (int updateCash) {
		if(Debug.isDebugBuild) Debug.Log ("PlayerInfo updatePlayerCash() cash = " + cash + "+" + updateCash);
		cash += updateCash;
	}

	public virtual void updatePlayerCoin (int updateCoin) {
		if(Debug.isDebugBuild) Debug.Log ("PlayerInfo updatePlayerCoin() coin = " + coin + "+" + updateCoin);
		coin += updateCoin;
	}

	public virtual void updateShowHelpCnt () {
		if(Debug.isDebugBuild) Debug.Log ("PlayerInfo updateShowHelpCnt() showHelpCnt = " + showHelpCnt);
		showHelpCnt--;
		if(showHelpCnt < 0)
			showHelpCnt = 0;
	}

	public virtual void updateKill () {
		kill++;
	}

	public virtual void updateShot() {
		totalShotCount++;
	}

	public virtual void updateHit(bool isHit) {
		if(isHit) {
			hitCount++;
			currentHitCombo++;
			// currentHitCombo counts consecutive hits and a miss resets it; bestHitCombo keeps the
			// highest value reached.
			if(currentHitCombo > bestHitCombo)
				bestHitCombo = currentHitCombo;
		}
		else
			currentHitCombo = 0;
	}

	public virtual void updateHeadShot () {
		headShotCount++;
	}

	public virtual bool applyDamage(float damage) {
		hp = Mathf.Max(0,hp - damage);
		totalHurt += damage;
		// hp is floored at 0 and the result is true only while hp is at least 0.5, so 0.3 counts
		// as down; totalHurt adds the full damage even past the remaining HP.
		return hp >= 0.5f;
	}	
}
