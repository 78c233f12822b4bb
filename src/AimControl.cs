/*
 * Draws a four-armed crosshair from NGUI sprites around aimPos, in screen pixels. The arms spread
 * out by a stability value that decays each second. Any spread, move or offset call turns on
 * isMove, which lets Update redraw the arms. Every public method does nothing until showAim(true)
 * has been called. Start scales the inspector values by the screen factor once. setPosition and
 * setOffsetPos share saveAimPos as the base point, while setAimStability and AddOffsetPos share
 * beforePos as an anchor.
 */
using UnityEngine;

[System.Serializable]
public class AimControl : MonoBehaviour {

	public Vector2 aimPos;//準心的超始座標<instance by WorldCtrl>
	
	public int aimWidth = 30;//瞄準資訊<長>
	public int aimHeight = 8;//瞄準資訊<寬>
	public int centerDistance =4;//中心點距離
	
	public float stability;//現實準心與目標準心的校正值
	public float stabilityMax=30;//準心校性值最大值
	public float stabilityRange=30;//準心偏移位置的安全校正區域範圍
	/// <summary>
	/// Extra spread added when setPosition jumps further than moveLimit.
	/// </summary>
	float stabilityMove = 5;
	public float stabilityRestorationUnit = 50;//準心校正值的纜車單位值
	
	public UISprite aimNguiUp;//準心(UI)上
	public UISprite aimNguiDown;//準心(UI)下
	public UISprite aimNguiRight;//準心(UI)右
	public UISprite aimNguiLeft;//準心(UI)左
	
	public int moveLimit = 20;
	public bool isMove;
	
	Vector2 beforePos;
	/// <summary>
	/// Half of aimHeight by integer division, so 8 gives 4.
	/// </summary>
	int correctCenter;
	
	/// <summary>
	/// The base point that setOffsetPos adds to. Offset calls do not change it, so offsets never
	/// pile up.
	/// </summary>
	Vector2 saveAimPos;


	Vector2 NGUI_Offset;
	float NGUI_ScaleX;
	float NGUI_ScaleY;
	float RealScaleY;

	public virtual void Awake()
	{
		if(aimNguiUp == null && Debug.isDebugBuild)
			Debug.LogError(" aimNguiUp is Empty!");
		if(aimNguiDown == null && Debug.isDebugBuild)
			Debug.LogError(" aimNguiDown is Empty!");
		if(aimNguiRight == null && Debug.isDebugBuild)
			Debug.LogError(" aimNguiRight is Empty!");
		if(aimNguiLeft == null && Debug.isDebugBuild)
			Debug.LogError(" aimNguiLeft is Empty!");

		RealScaleY = Paladin.Util.ScreenParameter.getRealScaleY();
	}
	// Use this for initialization
	public virtual void Start () {
		correctCenter = aimHeight/2;

		// Moves the origin to the screen centre. Update then multiplies both axes by the reverse Y
		// scale to get NGUI local positions.
		NGUI_Offset = new Vector2(-Screen.width/2,-Screen.height/2);
		NGUI_ScaleX = Paladin.Util.ScreenParameter.getReverseScaleX();
		NGUI_ScaleY = Paladin.Util.ScreenParameter.getReverseScaleY();
		stabilityMove *= RealScaleY;
		stabilityMax *= RealScaleY; 
		centerDistance = (int)(centerDistance*RealScaleY);
		moveLimit =  (int)(moveLimit*RealScaleY);
		updateAimLength();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(!isShowAim)
			return;
		updateStability();//準心校正
		//進行顯示修正
		if(isMove)
		{
			//網路穩定問題在更新時間上下修正
			//正在修正位置的動畫過渡時間
			
			aimNguiUp.transform.localPosition = new Vector3((aimPos.x+NGUI_Offset.x)*NGUI_ScaleY, 
			                                                (aimPos.y+NGUI_Offset.y+centerDistance+stability)*NGUI_ScaleY, aimNguiUp.transform.localPosition.z);
			
			// Each arm sits centerDistance plus the current spread away from aimPos, so as
			// stability falls the arms close in.
			aimNguiDown.transform.localPosition = new Vector3((aimPos.x+NGUI_Offset.x)*NGUI_ScaleY, 
			                                                  (aimPos.y+NGUI_Offset.y-centerDistance-stability)*NGUI_ScaleY, aimNguiDown.transform.localPosition.z);
			
			aimNguiRight.transform.localPosition = new Vector3((aimPos.x+NGUI_Offset.x+centerDistance+stability)*NGUI_ScaleY, 
			                                                   (aimPos.y+NGUI_Offset.y)*NGUI_ScaleY, aimNguiRight.transform.localPosition.z);
			
			aimNguiLeft.transform.localPosition = new Vector3((aimPos.x+NGUI_Offset.x-centerDistance-stability)*NGUI_ScaleY, 
			                                                  (aimPos.y+NGUI_Offset.y)*NGUI_ScaleY, aimNguiLeft.transform.localPosition.z);
			
			if(stability == 0)
				isMove = false;
		}
	}
	
	public virtual void init(Vector2 _pos)
	{
		aimPos = _pos;
		saveAimPos =_pos;
	}
	public virtual void setCrosshairExpand(float _expand,float _expand_resume)
	{
		stabilityRange = _expand*RealScaleY;
		stabilityRestorationUnit = _expand_resume*RealScaleY;
	}
	
	public virtual void setAimLength(int _width,int _height)//設定瞄準長度與寬度
	{
		if(!isShowAim) return;
		
		aimWidth = _width;//<瞄準資訊<長> 
		aimHeight = _height;//<瞄準資訊<寬>
		
		updateAimLength();//進行設定準心
	}
	
	public virtual void updateAimLength()//進行設定準心
	{
		if(!isShowAim) return;
		aimNguiUp.width = aimHeight;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		aimNguiUp.height =  aimWidth;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		
		aimNguiDown.width = aimHeight;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		aimNguiDown.height = aimWidth;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		
		aimNguiRight.width = aimWidth;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		aimNguiRight.height =  aimHeight;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		
		aimNguiLeft.width = aimWidth;//顯示準心<修正C#所有Vector3 與Vector2的困擾>
		aimNguiLeft.height =  aimHeight;//顯示準心<修正C#所有Vector3 與Vector2的困擾>	
	}
	
	//準心擴大設定
	public virtual void setAimStability(float _stability)
	{
		if(!isShowAim) return;
		stability += _stability;
		// For example, a stability of 25 plus 10 is capped at a stabilityMax of 30.
		if(stability > stabilityMax)
			stability = stabilityMax;//準心校正達上限
		
		isMove = true;
	}
	
	//準心擴大設定 + 瞄準校正標靶
	public virtual void setAimStability(float _stability,Vector2 _pos)
	{
		if(!isShowAim) return;
		setAimStability(_stability);
		
		// Vector2.zero marks that no anchor has been saved yet. Only then is the current position
		// stored as the anchor for AddOffsetPos.
		if(beforePos == Vector2.zero)
			beforePos = aimPos;
		
		aimPos = _pos;//準心的校正座標
	}
	
	//每秒反彈值					瞄準器提供的值    
	public virtual void updateStability()
	{
		if(!isShowAim) return;
		if(stability > 0)
		{	//數值隨秒減	
			//準心顯示狀態用
			stability-= Time.deltaTime*stabilityRestorationUnit;
			// With a spread of 30 and a restoration of 50, the spread returns to zero in 0.6
			// seconds.
			if(stability <= 0)
			{
				stability = 0;
				isMove = false;
			}
		}
	}
	
	public virtual void setPosition(Vector2 _pos)
	{
		setPosition(_pos,true);
	}
	//網路不穩定時可能會出問題
	public virtual void setPosition(Vector2 _pos,bool is_move)//權限在於遊戲製作端，更改準心位置
	{
		if(!isShowAim) return;
		if(beforePos == Vector2.zero)
			beforePos = aimPos;
		
		//準心移動時，如果移動量大於負荷則執行阻尼反彈               ??   絕對值    或      絕對值
        if (is_move)
        {
            // A jump larger than moveLimit on either axis widens the crosshair. With a limit of
            // 20, a move of (25,0) triggers it and (10,10) does not.
            if (Mathf.Abs(_pos.x - aimPos.x) > moveLimit || !(Mathf.Abs(_pos.y - aimPos.y) <= moveLimit))//不要用兩個if 它會把強制if 的效果加到" 允許進入的地方 "
                setAimStability(stabilityMove);
        }
		
		aimPos = _pos;
		saveAimPos = _pos;
		isMove = true;
	}
	public virtual void setOffsetPos(Vector2 _pos)
	{
		if(!isShowAim) return;
		// The new position is always saveAimPos plus this single offset, and the anchor moves with
		// it.
		aimPos = saveAimPos+_pos;
		beforePos = aimPos;
		if(aimNguiLeft.transform.localPosition.y != aimPos.y-correctCenter)
			isMove = true;
		else if(aimNguiLeft.transform.localPosition.x != aimPos.x-centerDistance-aimWidth-stability-correctCenter)
			isMove = true;
	}

	public virtual void AddOffsetPos(Vector2 _pos)
	{
		if(!isShowAim) return;

		//該2D區域不可呆設定值 待用參數來修飾
		float rangeOffset = stabilityMax;//修改時必須觀察接近BOSS時的範圍可否能過小
		
			// With a stabilityMax of 30 the box is 60 pixels square around the anchor. Targets
			// inside it snap back to the anchor, and targets outside it move the aim and the
			// anchor.
			float rangeSize = rangeOffset+rangeOffset;
			if(!new Rect(beforePos.x-rangeOffset,beforePos.y-rangeOffset,rangeSize,rangeSize).Contains(_pos+aimPos))
			{
				aimPos+=_pos;//射出向量(進行依序位移動作，目的是使得修正使用)
				beforePos = aimPos;
			}
			else
			{	//不進行修正.
				aimPos = beforePos;
			}
	}

	bool isShowAim;
	public virtual void showAim(bool _show)
	{
		// Only changes sprite visibility and the gate flag, and keeps the position and spread.
		isShowAim = _show;
		aimNguiUp.enabled = isShowAim;
		aimNguiDown.enabled = isShowAim;
		aimNguiRight.enabled = isShowAim;
		aimNguiLeft.enabled = isShowAim;
		// Start's sizing ran while hidden, so the arms take their size once shown.
		if(isShowAim) updateAimLength();
	}

}
