using UnityEngine;

/// <summary>
/// A thrown grenade or fired rocket (WeaponsManager.ThrowWeapson, ModelWeaponGrenade). So far only
/// the settings its throwers give it, so that WeaponsManager builds; its blast is still to come
/// with the removers.
/// </summary>
[System.Serializable]
public class Grenade_Remover : RemoverBase
{
	protected float bombDamage;
	protected float bombEnemyDamage;
	protected float bombBossDamage;
	protected float bombRadius;
	protected bool isRocket;
	protected bool isOnlyHitPlayer;
	protected GameObject hitColliderObj;
	protected float removeTime;

	public virtual void SetbombDamage(float _damage) { bombDamage = _damage; }
	public virtual void SetbombEnemyDamage(float _damage) { bombEnemyDamage = _damage; }
	public virtual void setBombBossDamage(float _damage) { bombBossDamage = _damage; }
	public virtual void SetbombRadius(float _radius) { bombRadius = _radius; }
	public virtual void SetRocket(bool _isRocket) { isRocket = _isRocket; }
	public virtual void SetUseITween(bool _isUseITween) { isUseITween = _isUseITween; }
	public virtual void SetOnlyHitPlayer(bool _isOnly) { isOnlyHitPlayer = _isOnly; }
	public virtual void SetHitColliderObj(GameObject _go) { hitColliderObj = _go; }
	public virtual void setRemoveTime(float _time) { removeTime = _time; }
}
