using UnityEngine;

/// <summary>
/// A character model driven by a Mecanim Animator: its model, skin and animator set, the weapons
/// in its hands (prefabs under gunResPath, hung on the hand dummies), its colliders and head, and
/// what happens to them when it is hurt, dies or comes back. Player and NPC models both carry it.
/// </summary>
[System.Serializable]
public class ModelBodyAnimator : MonoBehaviour
{
	public int modelIndex = 0;
	public int textureIndex = 0;
	public int animatorDataIdx = -1;

	public GameObject headObj;          // the head bone ("Bip001 Head..."), also the head-shot collider
	public Collider npcCollider;        // the "NPC" trigger the attack and spawn areas detect
	public Collider hitCollider;        // the body
	public Collider[] hitOtherCollider = new Collider[0];
	public AudioSource audioSource1;

	public Transform rightDummyTF;      // right hand weapon dummy
	public Transform leftDummyTF;       // left hand weapon dummy

	public HandKind handKind = HandKind.Right;

	[HideInInspector]
	public bool isPlayer = false;
	[HideInInspector]
	public string gunResPath = "Prefab/weapons/";

	private string rightWeaponName = string.Empty;
	private string leftWeaponName = string.Empty;
	private GameObject rightWeaponGO;
	private GameObject leftWeaponGO;
	private int[] weaponsDataLv = new int[0];

	private float damage;
	private float hp;
	private float enemyDamage;

	// damage that breaks the current attack, and which weapon it breaks (-1 both, 0 right, 1 left)
	private int breakNum;
	private int breakMode = -1;
	private int breakDamageCount;

	private bool isHeadHurt;
	private bool isSmoke;
	private bool isDead;

	private Vector3 lastPosition;
	private Vector3 moveDirection = Vector3.forward;

	private ModelAnimator animatorScript;
	private Animator animator;

	public virtual void Awake()
	{
		checkAnimator();
		lastPosition = transform.position;
	}

	public virtual void LateUpdate()
	{
		Vector3 move = transform.position - lastPosition;
		if (move.magnitude > 0.001f) moveDirection = move.normalized;
		lastPosition = transform.position;
	}

	public virtual void checkAnimator()
	{
		if (animatorScript == null) animatorScript = GetComponent<ModelAnimator>();
		if (animator == null) animator = GetComponent<Animator>();
	}

	//----------------Model---------------//
	/// <summary>
	/// Picks the model, its skin and the animator set; the set's controller and actions are put
	/// in at once.
	/// </summary>
	public virtual void SetModelIndex(int model_idx, int texture_idx, int animator_idx)
	{
		modelIndex = model_idx;
		textureIndex = texture_idx;
		setAnimatorDataIdx(animator_idx);
		RuntimeAnimatorController controller = Resources.Load(AnimatorData.getAnimatorControllerPath(animator_idx), typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
		if (controller) setAnimatorController(controller);
	}

	public virtual void setAnimatorDataIdx(int _idx)
	{
		checkAnimator();
		animatorDataIdx = _idx;
		if (animatorScript)
		{
			animatorScript.initAnimatorData(AnimatorData.getAnimatorData(_idx), _idx);
			animatorScript.resetData();
		}
	}

	public virtual void setAnimatorController(RuntimeAnimatorController _controller)
	{
		checkAnimator();
		if (animator) animator.runtimeAnimatorController = _controller;
	}

	public virtual RuntimeAnimatorController getAnimatorController()
	{
		checkAnimator();
		return animator ? animator.runtimeAnimatorController : null;
	}

	/// <summary>Puts the model and every object under it on the layer.</summary>
	public virtual void setLayer(LayerMask _layer)
	{
		setLayer(transform, _layer.value);
	}

	private void setLayer(Transform _tf, int _layer)
	{
		_tf.gameObject.layer = _layer;
		foreach (Transform child in _tf) setLayer(child, _layer);
	}

	//----------------Weapons---------------//
	public virtual void SetWeaponName(string _path, string _name)
	{
		SetWeaponName(_path, _name, string.Empty);
	}

	/// <summary>
	/// Loads the right and left weapons (an empty name leaves that hand empty) and hangs them on
	/// the hand dummies.
	/// </summary>
	public virtual void SetWeaponName(string _path, string _rightName, string _leftName)
	{
		gunResPath = _path;
		rightWeaponName = _rightName;
		leftWeaponName = _leftName;
		setRightWeaponEmpty();
		setLeftWeaponEmpty();
		rightWeaponGO = loadWeapon(_rightName, getRightDummyTF());
		leftWeaponGO = loadWeapon(_leftName, getLeftDummyTF());
		if (leftWeaponGO && rightWeaponGO) handKind = HandKind.TwoHand;
		else if (leftWeaponGO) handKind = HandKind.Left;
		else handKind = HandKind.Right;
	}

	public virtual GameObject loadWeapon(string _name, Transform _dummy)
	{
		if (string.IsNullOrEmpty(_name)) return null;
		GameObject prefab = Resources.Load(gunResPath + _name, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			if (Debug.isDebugBuild) Debug.LogError("ModelBodyAnimator : " + gunResPath + _name + " is Empty!");
			return null;
		}
		GameObject weapon = Instantiate(prefab);
		hangWeapon(weapon, _dummy);
		return weapon;
	}

	public virtual void hangWeapon(GameObject _weapon, Transform _dummy)
	{
		_weapon.transform.parent = _dummy ? _dummy : transform;
		_weapon.transform.localPosition = Vector3.zero;
		_weapon.transform.localRotation = Quaternion.identity;
		ModelWeaponBase script = _weapon.GetComponent<ModelWeaponBase>();
		if (script) script.setModelBodyScript(this);
	}

	public virtual void setWeaponsDataLv(int[] _lv)
	{
		weaponsDataLv = _lv;
	}

	public virtual Transform getRightDummyTF() { return rightDummyTF ? rightDummyTF : transform; }
	public virtual Transform getLeftDummyTF() { return leftDummyTF ? leftDummyTF : transform; }
	public virtual void setRightDummyTF(Transform _tf) { rightDummyTF = _tf; }
	public virtual void setLeftDummyTF(Transform _tf) { leftDummyTF = _tf; }

	public virtual GameObject getRightWeaponGO() { return rightWeaponGO; }
	public virtual GameObject getLeftWeaponGO() { return leftWeaponGO; }

	/// <summary>A boss's step weapon: already made, it is shown and hung on the dummy.</summary>
	public virtual void setBossRightWeaponGO(GameObject _go)
	{
		rightWeaponGO = _go;
		if (_go) { _go.SetActive(true); hangWeapon(_go, getRightDummyTF()); }
	}

	public virtual void setBossLeftWeaponGO(GameObject _go)
	{
		leftWeaponGO = _go;
		if (_go) { _go.SetActive(true); hangWeapon(_go, getLeftDummyTF()); }
	}

	/// <summary>Empties the hand; the weapon is hidden, not destroyed.</summary>
	public virtual void setRightWeaponEmpty()
	{
		if (rightWeaponGO) rightWeaponGO.SetActive(false);
		rightWeaponGO = null;
	}

	public virtual void setLeftWeaponEmpty()
	{
		if (leftWeaponGO) leftWeaponGO.SetActive(false);
		leftWeaponGO = null;
	}

	public virtual ModelWeaponBase getRightWeapon() { return rightWeaponGO ? rightWeaponGO.GetComponent<ModelWeaponBase>() : null; }
	public virtual ModelWeaponBase getLeftWeapon() { return leftWeaponGO ? leftWeaponGO.GetComponent<ModelWeaponBase>() : null; }

	public virtual void weaponFire() { weaponFireR(); weaponFireL(); }
	public virtual void weaponFireR() { ModelWeaponBase w = getRightWeapon(); if (w) w.Fire(); }
	public virtual void weaponFireL() { ModelWeaponBase w = getLeftWeapon(); if (w) w.Fire(); }

	public virtual void weaponReadyFire()
	{
		ModelWeaponBase w = getRightWeapon(); if (w) w.readyFire();
		w = getLeftWeapon(); if (w) w.readyFire();
	}

	/// <summary>Refills the weapons after a reload.</summary>
	public virtual void weaponAddBullet()
	{
		ModelWeaponBase w = getRightWeapon(); if (w) w.Reload();
		w = getLeftWeapon(); if (w) w.Reload();
	}

	/// <summary>A bolt or pump load, which throws out a shell.</summary>
	public virtual void weaponLoad()
	{
		ModelWeaponBase w = getRightWeapon(); if (w) w.Load();
		w = getLeftWeapon(); if (w) w.Load();
	}

	/// <summary>Lets go of the weapons (a grenade is thrown or dropped).</summary>
	public virtual void weaponOutDown()
	{
		ModelWeaponBase w = getRightWeapon(); if (w) w.OutDown();
		w = getLeftWeapon(); if (w) w.OutDown();
	}

	public virtual void weaponSetTarget(Transform _target)
	{
		ModelWeaponBase w = getRightWeapon(); if (w) w.target = _target;
		w = getLeftWeapon(); if (w) w.target = _target;
	}

	//----------------Damage---------------//
	/// <summary>The damage this model's weapons deal to the player, and its hp.</summary>
	public virtual void setDamageHP(float _damage, float _hp)
	{
		damage = _damage;
		hp = _hp;
		ModelWeaponBase w = getRightWeapon(); if (w) w.damage = (int)_damage;
		w = getLeftWeapon(); if (w) w.damage = (int)_damage;
	}

	/// <summary>The damage this model's weapons deal to other characters.</summary>
	public virtual void setEnemyDamage(float _damage)
	{
		enemyDamage = _damage;
		ModelWeaponBase w = getRightWeapon(); if (w) w.damageEnemy = (int)_damage;
		w = getLeftWeapon(); if (w) w.damageEnemy = (int)_damage;
	}

	public virtual void setBreakAttack(int _damage, int _mode)
	{
		breakNum = _damage;
		breakMode = _mode;
		breakDamageCount = 0;
	}

	public virtual int getBreakNum()
	{
		return breakNum;
	}

	/// <summary>
	/// Adds the damage taken during the attack; true once it reaches breakNum, which breaks the
	/// attack.
	/// </summary>
	public virtual bool weaponBreakAttack(int _damage)
	{
		if (breakNum <= 0) return false;
		breakDamageCount += _damage;
		if (breakDamageCount < breakNum) return false;
		weaponBreakAttack();
		return true;
	}

	/// <summary>Breaks the attack: the damage count starts again.</summary>
	public virtual void weaponBreakAttack()
	{
		breakDamageCount = 0;
	}

	//----------------Head---------------//
	public virtual void setHeadHurt(bool _isHurt)
	{
		isHeadHurt = _isHurt;
	}

	/// <summary>The head's scale, or -1 for a model with no head.</summary>
	public virtual float getBigHeadSize()
	{
		if (headObj == null) return -1;
		return headObj.transform.localScale.x;
	}

	/// <summary>Scales the head; false when there is no head to scale.</summary>
	public virtual bool setBigHeadSize(float _size)
	{
		if (headObj == null || _size <= 0) return false;
		headObj.transform.localScale = new Vector3(_size, _size, _size);
		return true;
	}

	//----------------Death---------------//
	public virtual void openSmoke()
	{
		isSmoke = true;
	}

	/// <summary>The live model is replaced by its ragdoll: its weapons are let go.</summary>
	public virtual void setDead()
	{
		isDead = true;
		setCollidersEnabled(false);
	}

	/// <summary>The model dies in place: it plays its death and can no longer be hit.</summary>
	public virtual void setDeadAnimator()
	{
		isDead = true;
		setCollidersEnabled(false);
		checkAnimator();
		if (animatorScript) animatorScript.Play(Random.Range(0, 2) == 0 ? "Die1" : "Die2");
	}

	/// <summary>A pooled model comes back: colliders on, idle again.</summary>
	public virtual void setRrevivalAnimator()
	{
		isDead = false;
		isSmoke = false;
		setCollidersEnabled(true);
		checkAnimator();
		if (animatorScript)
		{
			animatorScript.resetData();
			animatorScript.Play("Idle");
		}
	}

	public virtual void setCollidersEnabled(bool _enabled)
	{
		if (npcCollider) npcCollider.enabled = _enabled;
		if (hitCollider) hitCollider.enabled = _enabled;
		for (int i = 0; i < hitOtherCollider.Length; i++)
			if (hitOtherCollider[i]) hitOtherCollider[i].enabled = _enabled;
		if (headObj && headObj.GetComponent<Collider>()) headObj.GetComponent<Collider>().enabled = _enabled;
	}

	public virtual Vector3 getMoveDirection()
	{
		return moveDirection;
	}

	public virtual AudioSource getAudioSource1()
	{
		if (audioSource1 == null) audioSource1 = GetComponent<AudioSource>();
		return audioSource1;
	}
}
