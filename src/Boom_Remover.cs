using UnityEngine;

/// <summary>
/// The blast of an exploding object (a barrel): it hurts the player and the NPCs within bombRadius
/// once (a hostage it kills is a casualty, as a grenade's), then is removed after removeTime.
/// </summary>
[System.Serializable]
public class Boom_Remover : RemoverBase
{
	public float bombDamage;
	public float bombEnemyDamage;
	public float bombRadius = 5f;
	public float removeTime = 2f;
	private bool isBoom;

	public virtual void SetbombDamage(float _damage)
	{
		bombDamage = _damage;
	}

	public virtual void SetbombEnemyDamage(float _damage)
	{
		bombEnemyDamage = _damage;
	}

	public virtual void Start()
	{
		Destroy(gameObject, removeTime);
	}

	public virtual void Update()
	{
		if (isBoom) return;
		isBoom = true;
		GameControlBase gameControl = ConstInstance.gameControl;
		if (gameControl && Vector3.Distance(gameControl.transform.position, transform.position) <= bombRadius)
			gameControl.applyDamage(bombDamage);
		foreach (ModelHP hp in (ModelHP[])FindObjectsOfType(typeof(ModelHP)))
		{
			if (hp && hp.getHP() > 0 && Vector3.Distance(hp.transform.position, transform.position) <= bombRadius)
				hp.applyDamage(bombEnemyDamage, hp.gameObject.layer != LayerMask.NameToLayer("Hostage"), HurtKind.GrenadeBomb, bombEnemyDamage, bombRadius, transform.position, true);
		}
	}
}
