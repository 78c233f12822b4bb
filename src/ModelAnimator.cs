using UnityEngine;

/// <summary>
/// Plays a model's actions on its Mecanim Animator by name. The action sets come from
/// AnimatorData.getAnimatorData: each names the Animator parameters to raise, the state it plays
/// and whether it plays once. Playing an action lowers the parameters of the one before it on the
/// same layer. An action with no set plays the state of that name once.
/// </summary>
[System.Serializable]
public class ModelAnimator : MonoBehaviour
{
	public Animator animator;
	public bool onGUIDebug = false;

	private MyAnimatorListSet[] animatorData = new MyAnimatorListSet[0];
	private int animatorDataIdx = -1;

	// the action last played and how long it has run
	private MyAnimatorListSet currentSet;
	private string currentName = string.Empty;
	private float currentTime;
	private float currentLength = 1f;

	private Transform lookAtTarget;
	private bool isLookAt;

	public virtual void Awake()
	{
		if (animator == null) animator = GetComponent<Animator>();
	}

	public virtual void Update()
	{
		currentTime += Time.deltaTime;
	}

	public virtual void initAnimatorData(MyAnimatorListSet[] _data, int _idx)
	{
		animatorData = _data != null ? _data : new MyAnimatorListSet[0];
		animatorDataIdx = _idx;
	}

	/// <summary>
	/// Lowers every parameter of the current action sets and forgets the action last played.
	/// </summary>
	public virtual void resetData()
	{
		if (animator == null) animator = GetComponent<Animator>();
		if (animator)
		{
			foreach (MyAnimatorListSet set in animatorData)
				foreach (string param in set.interParamName)
					if (!string.IsNullOrEmpty(param)) animator.SetBool(param, false);
		}
		currentSet = null;
		currentName = string.Empty;
		currentTime = 0;
	}

	public virtual MyAnimatorListSet findSet(string _name)
	{
		foreach (MyAnimatorListSet set in animatorData)
			if (set.name == _name) return set;
		return null;
	}

	public virtual void Play(string _name)
	{
		Play(_name, 0f);
	}

	/// <summary>
	/// fadeTime is the cross-fade into the new state.
	/// </summary>
	public virtual void Play(string _name, float fadeTime)
	{
		if (string.IsNullOrEmpty(_name)) return;
		if (animator == null) animator = GetComponent<Animator>();
		MyAnimatorListSet set = findSet(_name);
		// A looping action already playing goes on; a one-time action restarts.
		if (set != null && currentSet == set && !set.oneTime) return;

		if (animator)
		{
			if (currentSet != null && currentSet != set)
				foreach (string param in currentSet.interParamName)
					if (!string.IsNullOrEmpty(param)) animator.SetBool(param, false);
			string state = _name;
			int layer = 0;
			if (set != null)
			{
				foreach (string param in set.interParamName)
					if (!string.IsNullOrEmpty(param)) animator.SetBool(param, true);
				if (set.stateName.Length > 0 && !string.IsNullOrEmpty(set.stateName[0])) state = set.stateName[0];
				layer = set.layer;
			}
			if (fadeTime > 0) animator.CrossFade(state, fadeTime, layer);
			else animator.Play(state, layer);
		}
		currentSet = set;
		currentName = _name;
		currentTime = 0;
		currentLength = animator ? animator.GetCurrentAnimatorStateInfo(0).length : 1f;
	}

	/// <summary>
	/// True while the action last played runs once and has not reached its end. A looping action
	/// never counts as playing.
	/// </summary>
	public virtual bool isPlaying()
	{
		if (currentName == string.Empty) return false;
		if (currentSet != null && !currentSet.oneTime) return false;
		return currentTime < currentLength;
	}

	public virtual void SetLookAtTarget(Transform _target)
	{
		lookAtTarget = _target;
	}

	public virtual void SetLookAtTarget(bool _isLookAt)
	{
		isLookAt = _isLookAt;
	}

	public virtual void OnGUI()
	{
		if (!onGUIDebug) return;
		for (int i = 0; i < animatorData.Length; i++)
		{
			if (GUI.Button(new Rect(5, 5 + i * 35, 180, 30), animatorData[i].name)) Play(animatorData[i].name);
		}
	}
}
