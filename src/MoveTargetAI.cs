using UnityEngine;

/// <summary>
/// The mover of a shooting-range target; ModelHP removes it when the target dies.
/// </summary>
[System.Serializable]
public class MoveTargetAI : MonoBehaviour
{
}
