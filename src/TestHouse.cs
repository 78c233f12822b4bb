/*
 * Shows two loaded character models on the Enemy layer playing scene actions. On-screen buttons
 * swap the first model for a random one and replay the second. Start loads each model unless it is
 * already assigned, parents only the second under this transform, and plays each action.
 * changeModel destroys and reloads a model, while loadModel reuses an existing object.
 */
using UnityEngine;

[System.Serializable]
public class TestHouse:MonoBehaviour {
	public GameObject model_go1;
	public GameObject model_go2;
	public virtual void Start () {
		
		LayerMask npcLayer = LayerMask.NameToLayer("Enemy");
		
		model_go1 = loadModel(model_go1, npcLayer, LevelData.MODELcharacter_01_01_01, -1, LevelData.EQUIPMENT_WHISKEY, AnimatorData.House );
		model_go2 = loadModel(model_go2, npcLayer, LevelData.MODELcharacter_11_01_01, LevelData.EQUIPMENT_DESERT_EAGLE,-1, AnimatorData.House);
		setTransformPos(model_go2, this.transform);
		
		playModelAct(model_go1, "Drunk");
		playModelAct(model_go2, "Gavin");
	}
	/// <summary>
	/// An assigned object keeps its current layer; only a newly loaded one gets _layer, and either
	/// one is activated.
	/// </summary>
	public virtual GameObject loadModel(GameObject _go, LayerMask _layer, int NpcIdx, int EquipIdx1 ,int EquipIdx2, int animator_idx) {
		
		if(!_go){
			_go = LevelData.LoadModelPrefab(NpcIdx, EquipIdx1 ,EquipIdx2, animator_idx);
			ModelBodyAnimator body_animator = _go.GetComponent<ModelBodyAnimator>();
			body_animator.setLayer(_layer);
		}
		
		_go.SetActive(true);
		
		return _go;
	}
	public virtual GameObject changeModel(GameObject _go, LayerMask _layer, int NpcIdx, int EquipIdx1, int EquipIdx2, int animator_idx) {
		
		if(_go)
			Destroy(_go);
		
		_go = LevelData.LoadModelPrefab(NpcIdx, EquipIdx1 ,EquipIdx2, animator_idx);
		ModelBodyAnimator body_animator = _go.GetComponent<ModelBodyAnimator>();
		body_animator.setLayer(_layer);
		
		return _go;
	}
	
	/// <summary>
	/// The object must hold a ModelAnimator; it is activated first if needed.
	/// </summary>
	public virtual void playModelAct(GameObject _go, string _str) {
		if(!_go.active)
			_go.SetActive(true);
		ModelAnimator animator = _go.GetComponent<ModelAnimator>();
		animator.Play(_str);
	}
	public virtual void setTransformPos ( GameObject _go, Transform _tf ) {
		_go.transform.parent = _tf;
		_go.transform.localPosition = Vector3.zero;
	}
	public virtual void OnGUI () {
	
		float posY = 5.0f;
		float posX = 5.0f;
		
		// Buttons are larger when either screen side is at least 960 pixels: 260 by 60 instead of
		// 180 by 30.
		float boxWidth = Screen.width >= 960 || Screen.height >= 960 ? 260:180;
		float boxHeight = Screen.width >= 960 || Screen.height >= 960 ? 60:30;
		
		float gapH = boxHeight+5;
		
		if ( GUI.Button ( new Rect(posX, posY, boxWidth, boxHeight), "Change1 and play") ){
			LayerMask npcLayer = LayerMask.NameToLayer("Enemy");
			// changeModel does not parent the new model under this transform.
			model_go1 = changeModel(model_go1, npcLayer, LevelData.MODELcharacter_01_01_01+Random.Range(0,LevelData.MODELcharacter_06_03_01) , -1, LevelData.EQUIPMENT_WHISKEY, AnimatorData.House);
			playModelAct(model_go1,"Drunk");
		}
		posY +=gapH;
		if ( GUI.Button ( new Rect(posX, posY, boxWidth, boxHeight), "playModelAct2") )
   			playModelAct(model_go2,"Gavin");
		
	}
}
