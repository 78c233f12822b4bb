// TEMPORARY minimal stand-in so the level scene builds before the level-select and dialog issues
// land: MissionEventHandler (MissionEventHandler.cs needs GameLevelSelectMain), only the call
// GameResultHandler makes. Delete this file when MissionEventHandler.cs compiles.
using UnityEngine;

public class MissionEventHandler : MonoBehaviour
{
	public virtual void showPage() {}
}
