using UnityEngine;

/// <summary>
/// A weapon in a character's hand: it fires (sound, muzzle flash), reloads and loads (a shell is
/// thrown out), and can be let go. The damage it deals is set by its holder's ModelBodyAnimator.
/// </summary>
[System.Serializable]
public class ModelWeaponBase : MonoBehaviour
{
	public AudioSource fireSound;
	public AudioSource reloadSound;
	public AudioSource loadSound;
	public GameObject gunFireObject;
	public GameObject shellObject;
	public Transform dummyShell;
	public Collider[] allCollider = new Collider[0];

	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public int damage;
	[HideInInspector]
	public int damageEnemy;
	[HideInInspector]
	public int damageBoss;

	protected ModelBodyAnimator modelBodyScript;

	public virtual void Awake()
	{
		if (allCollider == null || allCollider.Length == 0) allCollider = GetComponentsInChildren<Collider>();
	}

	public virtual void Start() {}

	public virtual void setModelBodyScript(ModelBodyAnimator _script)
	{
		modelBodyScript = _script;
	}

	public virtual ModelBodyAnimator getModelBodyScript()
	{
		return modelBodyScript;
	}

	/// <summary>Before the first shot (a grenade's pin is pulled).</summary>
	public virtual void readyFire() {}

	public virtual bool Fire()
	{
		PlayFireSound();
		gunFireParticle();
		return true;
	}

	public virtual bool Fire(int _damage, Vector3 _pos, bool is_rocket, int _boss_damage)
	{
		return Fire(_damage, _pos, is_rocket, (GameObject)null, _boss_damage);
	}

	public virtual bool Fire(int _damage, Vector3 _pos, bool is_rocket, GameObject go_collider, int _boss_damage)
	{
		damageEnemy = _damage;
		damageBoss = _boss_damage;
		return Fire();
	}

	public virtual void Reload()
	{
		PlayReloadSound();
	}

	/// <summary>A bolt or pump load: the spent shell is thrown out.</summary>
	public virtual void Load()
	{
		PlayLoadSound();
		if (shellObject && ShellAmountManager.getDistanceCanAdd(transform.position.z))
		{
			Transform from = dummyShell ? dummyShell : transform;
			ShellAmountManager.Add(Instantiate(shellObject, from.position, from.rotation) as GameObject);
		}
	}

	/// <summary>The holder lets the weapon go.</summary>
	public virtual void OutDown()
	{
		transform.parent = null;
	}

	public virtual void gunFireParticle()
	{
		if (gunFireObject == null) return;
		gunFireObject.SetActive(true);
		foreach (ParticleSystem ps in gunFireObject.GetComponentsInChildren<ParticleSystem>()) ps.Play();
	}

	public virtual void enabledObject(bool isenabled)
	{
		gameObject.SetActiveRecursively(isenabled);
	}

	public virtual GameObject addITweenGrenadeObject(GameObject dynamic_obj, GameObject grenade_out_obj, Transform weapons_target)
	{
		return null;
	}

	public virtual void throwGenerateStuff(GameObject dynamic_obj, GameObject grenade_out_obj, Vector3 target_pos, bool is_rocket, GameObject go_collider) {}

	public virtual void destroySelf()
	{
		Destroy(gameObject);
	}

	/// <summary>A weapon shown in the shop is only a model: its colliders go.</summary>
	public virtual void delAllCollider()
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true)) Destroy(c);
		allCollider = new Collider[0];
	}

	public virtual void PlayFireSound()
	{
		if (fireSound) fireSound.Play();
	}

	public virtual void PlayReloadSound()
	{
		if (reloadSound) reloadSound.Play();
	}

	public virtual void PlayLoadSound()
	{
		if (loadSound) loadSound.Play();
	}
}
