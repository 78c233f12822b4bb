using UnityEngine;

/// <summary>
/// A lobbed projectile: it flies from where it starts to targetTF (plus targetAddPos, the lead on
/// a moving map) in lobTime seconds on an arc.
/// </summary>
[System.Serializable]
public class Bomb : MonoBehaviour
{
	public Transform targetTF;
	public bool IsTarget;
	public Vector3 targetAddPos;
	public float lobTime = 1.5f;
	public float lobHeight = 3f;
	private Vector3 startPos;
	private float passTime;

	public virtual void Start()
	{
		startPos = transform.position;
	}

	public virtual void Update()
	{
		if (!IsTarget || targetTF == null) return;
		passTime += Time.deltaTime;
		float t = Mathf.Clamp01(passTime / lobTime);
		Vector3 pos = Vector3.Lerp(startPos, targetTF.position + targetAddPos, t);
		pos.y += lobHeight * 4 * t * (1 - t);
		transform.position = pos;
	}
}
