using UnityEngine;

/// <summary>
/// A thrown grenade or fired rocket (WeaponsManager.ThrowWeapson, ModelWeaponGrenade). It blows up
/// when it strikes something (not the side that threw it) or when its time runs out: the player
/// within bombRadius takes bombDamage (the only one it hurts with isOnlyHitPlayer), every NPC
/// within it bombEnemyDamage (a boss bombBossDamage; the player's own grenade has only
/// bombDamage, for all). A rocket or grenade shot in the air
/// (HitDead) blows up at once.
/// </summary>
[System.Serializable]
public class Grenade_Remover : RemoverBase
{
	public GameObject boomObject;
	protected float bombDamage;
	protected float bombEnemyDamage;
	protected float bombBossDamage;
	protected float bombRadius = 3f;
	protected bool isRocket;
	protected bool isOnlyHitPlayer;
	protected GameObject hitColliderObj;
	protected float removeTime = 2f;
	private bool isBoom;

	public virtual void SetbombDamage(float _damage) { bombDamage = _damage; }
	public virtual void SetbombEnemyDamage(float _damage) { bombEnemyDamage = _damage; }
	public virtual void setBombBossDamage(float _damage) { bombBossDamage = _damage; }
	public virtual void SetbombRadius(float _radius) { bombRadius = _radius; }
	public virtual void SetRocket(bool _isRocket) { isRocket = _isRocket; }
	public virtual void SetUseITween(bool _isUseITween) { isUseITween = _isUseITween; }
	public virtual void SetOnlyHitPlayer(bool _isOnly) { isOnlyHitPlayer = _isOnly; }
	public virtual void SetHitColliderObj(GameObject _go) { hitColliderObj = _go; }
	public virtual void setRemoveTime(float _time) { removeTime = _time; }

	public virtual void Update()
	{
		removeTime -= Time.deltaTime;
		if (removeTime <= 0) Boom();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		int layer = other.gameObject.layer;
		if (isOnlyHitPlayer ? layer != LayerMask.NameToLayer("Player") : (layer == LayerMask.NameToLayer("Player") || layer == LayerMask.NameToLayer("PlayerWeapon"))) return;
		Boom();
	}

	public override void HitDead()
	{
		Boom();
	}

	/// <summary>The blast: its damage within bombRadius, its effect, and the grenade is gone.</summary>
	public virtual void Boom()
	{
		if (isBoom) return;
		isBoom = true;
		Vector3 pos = transform.position;
		GameControlBase gameControl = ConstInstance.gameControl;
		if (gameControl && Vector3.Distance(gameControl.transform.position, pos) <= bombRadius)
			gameControl.applyDamage(bombDamage);
		// The player's own grenade (WeaponsManager.ThrowWeapson) has only bombDamage.
		float npcDamage = bombEnemyDamage > 0 ? bombEnemyDamage : bombDamage;
		float bossDamage = bombBossDamage > 0 ? bombBossDamage : npcDamage;
		if (!isOnlyHitPlayer)
			foreach (ModelHP hp in (ModelHP[])FindObjectsOfType(typeof(ModelHP)))
				if (hp && hp.getHP() > 0 && Vector3.Distance(hp.transform.position, pos) <= bombRadius)
				{
					bool isEnemy = hp.gameObject.layer != LayerMask.NameToLayer("Hostage");
					hp.applyDamage(hp.isBoss ? bossDamage : npcDamage, isEnemy, HurtKind.GrenadeBomb, npcDamage, bombRadius, pos, true);
					// An enemy killed by the player's own grenade counts for the grenade-kill mission.
					if (isEnemy && bombEnemyDamage == 0 && hp.getHP() <= 0) ConstInstance.missionEventAct[MissionData.MISSION_EVENT_BOMB_GRENADE]++;
				}
		if (hitColliderObj) hitColliderObj.active = false;
		if (boomObject) BombEffectAmountManager.Add((GameObject)Instantiate(boomObject, pos, Quaternion.identity));
		if (Debug.isDebugBuild) Debug.Log("grenade boom at " + pos + ", radius " + bombRadius);
		Destroy(transform.root.gameObject);
	}
}
