using UnityEngine;

[System.Serializable]
public class GameObjectMove : MonoBehaviour {
	public GameObject moveTarget;
	public float moveDistance = 0.5f;
	Transform target_transform;

	// Use this for initialization
	public virtual void Start ()
	{
		if(moveTarget == null)
			moveTarget = this.gameObject;

		target_transform = moveTarget.transform;

		int[] levelData = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex,ConstInstance.subLevelSelectIndex);
		GameMode gameMode = (GameMode)levelData[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE];

		// Only Assault and VIP levels scroll; every other level sets the speed to zero so Update
		// leaves the map still.
		moveDistance = (gameMode == GameMode.Assault || gameMode == GameMode.VIP)?moveDistance:0;

		// Start already shifts once by one frame's step, so scrolling begins on the first frame.
		target_transform.position -= Vector3.right*moveDistance*Time.deltaTime;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(moveDistance == 0)
			target_transform.position -= Vector3.zero;
		else
			target_transform.position -= Vector3.right*moveDistance*Time.deltaTime;
		
	}
}
