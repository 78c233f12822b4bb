using System;
using UnityEngine;

/// <summary>
/// The actions an AI plays on its model. Each action id owns two adjacent state names, the left
/// then the right one, so getState(id) gives stateName[id + getDirection()]. The subclasses name
/// the states and the move, idle, dead, hurt, flashed and flash-resume actions in their Start.
/// Weapon calls go on to the model's ModelBodyAnimator.
/// </summary>
[Serializable]
public class AIAnimation_Base : MonoBehaviour
{
	protected ModelAnimator modelAnimation;
	protected string[] stateName = new string[0];

	protected int moveAction = -1;
	protected int idleAction = -1;
	protected int deadAction = -1;
	protected int hurtAction = -1;
	protected int flashedAction = -1;
	protected int flashResumeAction = -1;

	[NonSerialized]
	public bool hasModelAnimation;
	[NonSerialized]
	public ModelBodyAnimator modelBody;

	// the action and state last played; getState remembers the id it was asked for
	protected int currentAction = -1;
	protected string currentState = string.Empty;
	private int lastStateAction = -1;

	private bool isDirectionFixed;
	private int fixedDirection;
	private bool isAnimatePhysics;

	public virtual void Awake()
	{
		checkModel();
	}

	public virtual void Start()
	{
	}

	public virtual void checkModel()
	{
		if (modelAnimation == null) modelAnimation = GetComponent<ModelAnimator>();
		if (modelBody == null) modelBody = GetComponent<ModelBodyAnimator>();
		hasModelAnimation = modelAnimation != null;
	}

	//----------------Init---------------//
	public virtual void SetStateName(string[] _stateName)
	{
		stateName = _stateName;
		checkModel();
	}

	public virtual void setMoveAction(int _action) { moveAction = _action; }
	public virtual void setIdleAction(int _action) { idleAction = _action; }
	public virtual void setDeadAction(int _action) { deadAction = _action; }
	public virtual void setHurtAction(int _action) { hurtAction = _action; }
	public virtual void setFlashedAction(int _action) { flashedAction = _action; }
	public virtual void setFlashResumeAction(int _action) { flashResumeAction = _action; }

	public virtual int getFlashedAction() { return flashedAction; }
	public virtual int getFlashResumeAction() { return flashResumeAction; }
	public virtual int getCurrentAction() { return currentAction; }

	/// <summary>The state name of an action for the current direction; "" for -1 or an unknown id.</summary>
	public virtual string getState(int _action)
	{
		lastStateAction = _action;
		int idx = _action + getDirection();
		if (_action < 0 || idx >= stateName.Length) return string.Empty;
		return stateName[idx];
	}

	//----------------Play---------------//
	public virtual void Play(string _name)
	{
		Play(_name, 0f, true);
	}

	/// <summary>On plays the state; off goes back to the idle action if the state is still on.</summary>
	public virtual void Play(string _name, bool _on)
	{
		if (_on) Play(_name);
		else if (currentState == _name) Play(getState(idleAction));
	}

	/// <summary>
	/// Plays the state with a cross-fade of _fadeTime; with _restart false a state already on is
	/// left to run.
	/// </summary>
	public virtual void Play(string _name, float _fadeTime, bool _restart)
	{
		checkModel();
		if (string.IsNullOrEmpty(_name)) return;
		int action = lastStateAction >= 0 && getState(lastStateAction) == _name ? lastStateAction : findAction(_name);
		lastStateAction = -1;
		if (!_restart && currentState == _name) return;
		currentAction = action;
		currentState = _name;
		if (modelAnimation) modelAnimation.Play(_name, _fadeTime);
	}

	/// <summary>Forces the state even if it is already on.</summary>
	public virtual void BestPlay(string _name)
	{
		Play(_name, 0f, true);
	}

	public virtual int findAction(string _name)
	{
		for (int i = 0; i < stateName.Length; i++)
			if (stateName[i] == _name) return i - i % 2;
		return -1;
	}

	/// <summary>True while a one-time state last played is still running.</summary>
	public virtual bool isPlaying()
	{
		checkModel();
		return modelAnimation && modelAnimation.isPlaying();
	}

	/// <summary>The move speed, for the Animator's blend between idle and move.</summary>
	public virtual void SetSpeed(float speed)
	{
		checkModel();
		if (modelAnimation && modelAnimation.animator) modelAnimation.animator.SetFloat("Speed", speed);
	}

	public virtual void SetLiftSpeed(float speed)
	{
		SetSpeed(speed);
	}

	//----------------Direction---------------//
	/// <summary>0 while the model faces left (-x), 1 while it faces right; fixDirection freezes it.</summary>
	public virtual int getDirection()
	{
		if (isDirectionFixed) return fixedDirection;
		return transform.forward.x < 0 ? 0 : 1;
	}

	public virtual void fixDirection(bool _fix)
	{
		if (_fix) fixedDirection = getDirection();
		isDirectionFixed = _fix;
	}

	public virtual void SetLookAtTarget(Transform _target)
	{
		checkModel();
		if (modelAnimation) modelAnimation.SetLookAtTarget(_target);
	}

	public virtual void SetLookAtTarget(bool _isLookAt)
	{
		checkModel();
		if (modelAnimation) modelAnimation.SetLookAtTarget(_isLookAt);
	}

	public virtual void setAnimatePhysics(bool _onOff)
	{
		isAnimatePhysics = _onOff;
	}

	//----------------Weapons---------------//
	public virtual void setTarget(Transform _target) { checkModel(); if (modelBody) modelBody.weaponSetTarget(_target); }
	public virtual void readyFire() { checkModel(); if (modelBody) modelBody.weaponReadyFire(); }
	public virtual void fireLight() { checkModel(); if (modelBody) modelBody.weaponFire(); }
	public virtual void fireLightL() { checkModel(); if (modelBody) modelBody.weaponFireL(); }
	public virtual void fireLightR() { checkModel(); if (modelBody) modelBody.weaponFireR(); }
	public virtual void addBullet() { checkModel(); if (modelBody) modelBody.weaponAddBullet(); }
	public virtual void breakAttack() { checkModel(); if (modelBody) modelBody.weaponBreakAttack(); }
	public virtual void outShell() { checkModel(); if (modelBody) modelBody.weaponLoad(); }
	public virtual void outWeapon() { checkModel(); if (modelBody) modelBody.weaponOutDown(); }
	public virtual void setBreakAttack(int _damage, int _mode) { checkModel(); if (modelBody) modelBody.setBreakAttack(_damage, _mode); }

	public virtual void setBossStepEquip(int _idx)
	{
		ModelBoss boss = GetComponent<ModelBoss>();
		if (boss) boss.setStepEquip(_idx);
	}

	public virtual void setBossOutShow(Vector3 _pos)
	{
		ModelBoss boss = GetComponent<ModelBoss>();
		if (boss) boss.outShow(_pos);
	}
}
