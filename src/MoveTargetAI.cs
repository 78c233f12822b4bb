using UnityEngine;

/// <summary>
/// The mover of a shooting-range target: it carries the target along moveDirection at speed
/// until ModelHP removes it when the target dies; a CollisionRange at the end of the lane takes
/// the one that got away.
/// </summary>
[System.Serializable]
public class MoveTargetAI : MonoBehaviour
{
	public Vector3 moveDirection = Vector3.right;
	public float speed = 2f;

	public virtual void Update()
	{
		transform.position += moveDirection.normalized * speed * Time.deltaTime;
	}
}
