/*
 * Drives the in-game tutorial: each showGameTeach call either shows one step's hint or hides it,
 * and hiding advances teachStep. teachStateData holds, for each tutorial state and step, an action
 * type, a button index and a wait time. A touch step ends when a drag is released on its focus
 * object, a button step ends through OnTeachClick, and a timed step ends when Update's counter
 * reaches the wait. While a touch or button hint shows, the game is paused and only the tutorial
 * camera takes input. NPC hints keep the game camera and gameplay running.
 */
using UnityEngine;

[System.Serializable]
public class GameTeachHandler : MonoBehaviour
{
	public UICamera uiCamera_Game;
	public UICamera uiCamera_Teach;
	public GameObject teachPanel;
	public GameObject[] ButtonFocusSizeObj = new GameObject[3];
	public GameObject[] FocusSizeObj = new GameObject[3];
	public GameObject[] FocusType = new GameObject[2];
	public GameObject[] teachFocus = new GameObject[2];
	public GameObject teachInfoFrame;
	public UILabel teachInfo;
	
	public GameControl gameControl;
	private InputControl inputControl;
	
	/// <summary>
	/// Defaults to 0. Together with the next two fields, these are the action codes in the first
	/// column of teachStateData and the indices into FocusType and teachFocus.
	/// </summary>
	private int Teach_Action_Touch;
	private int Teach_Action_Button = 1;
	private int Teach_Action_NPC = 2;
	

	/// <summary>
	/// Each row is [action type, weaponButton index, wait seconds or -1]. For example, {2, 4, 3} is
	/// an NPC step on a 3-second timer.
	/// </summary>
	private int[][][] teachStateData = new int[][][] {
		new int[][] {
			new int[]{0, 0, -1},
			new int[]{1, 0, -1},
			new int[]{1, 1, -1},
			new int[]{1, 4, -1}
		},
		new int[][] {
			new int[]{1, 2, -1},
			new int[]{2, 4, 3}
		},
		new int[][] {
			new int[]{1, 6, -1},
			new int[]{2, 4, 3}
		}
	};
	/// <summary>
	/// Laid out like teachStateData, so [state][step] picks the matching hint line.
	/// </summary>
	private string[][] teachString = new string[][] {
		new string[] {"拖曳屏幕控制十字准星", "点击按钮开火", "点击按钮装填子弹", "点击按钮投掷手榴弹"},
		new string[] {"点击按钮切换武器", "射击动物可以获得道具"},
		new string[] {"点击按钮使用角色技能", "伤害平民将会损失本关积分！"}
	};

	private int teachState;
	private int teachStep;
	private bool useTime;
	private float waitTime;
	private float passTime;
	
	private bool isPause = true;
	[HideInInspector]
	public bool isShow;
	
	public void showGameTeach(bool _isShow, int _teachState, int _teachStep)
	{
		
		// While a timed step runs, outside calls are ignored until Update ends it.
		if(useTime)
			return;
		
		
		if(Debug.isDebugBuild)
			Debug.LogWarning("GameTeachHandler showGameTeach: " + _isShow + ", teachState: " + teachState + ", teachStep: " + teachStep);
		
		isShow = _isShow;
		teachState = _teachState;
		teachStep = _teachStep;
		
		NGUITools.SetActive(teachPanel, isShow);
		
		if(teachStateData[teachState][teachStep][0] == Teach_Action_NPC) {
			uiCamera_Game.enabled = true;
			uiCamera_Teach.enabled = isShow;
		} else {
			uiCamera_Game.enabled = !isShow;
			uiCamera_Teach.enabled = isShow;
			gameControl.setPause(isShow);
		}
		
		
		if(isShow) {			
			// On the first show, the button focus objects are picked by the input's DPI level,
			// which indexes their three size variants.
			if(inputControl == null) {
				inputControl = gameControl.getInputControl();
				FocusType[Teach_Action_Button] = ButtonFocusSizeObj[inputControl.getDPILevel()];
				teachFocus[Teach_Action_Button] = FocusSizeObj[inputControl.getDPILevel()];
			}
			waitTime = teachStateData[teachState][teachStep][2];
			// A wait of -1 leaves the timer off; a positive wait starts it.
			useTime = waitTime > 0;
			passTime = 0;
			
			teachInfo.text = teachString[teachState][teachStep];
			
			NGUITools.SetActive(teachInfoFrame, true);
			
			var actionType = teachStateData[teachState][teachStep][0];
			if(actionType == Teach_Action_Touch) {
				
				NGUITools.SetActive(FocusType[Teach_Action_Touch], true);
				
				UIEventListener.Get(teachFocus[Teach_Action_Touch]).onPress = OnPress;
				UIEventListener.Get(teachFocus[Teach_Action_Touch]).onDrag = OnDrag;
				
			} else if(actionType == Teach_Action_Button) {				
				NGUITools.SetActive(FocusType[Teach_Action_Button], true);
				// Moves the focus ring onto the weapon button named in the step's second column.
				teachFocus[Teach_Action_Button].transform.localPosition = inputControl.weaponButton[teachStateData[teachState][teachStep][1]].transform.localPosition;
				
			}
		} else {
			
			var actionType = teachStateData[teachState][teachStep][0];
			if(actionType == Teach_Action_Touch)
				NGUITools.SetActive(FocusType[Teach_Action_Touch], false);
			else if(actionType == Teach_Action_Button)
				NGUITools.SetActive(FocusType[Teach_Action_Button], false);
			
			// Hiding is the only thing that advances the step; getTeachStep returns the new value.
			teachStep++;
		}
		
		// This runs on both show and hide. inputControl is set only by a show, so the first call
		// must have _isShow true.
		inputControl.Resume();
	}
	
	public void Update ()
	{
		if(useTime) {			
			passTime += Time.deltaTime;
			if(passTime >= waitTime) {				
				useTime = false;
				showGameTeach(false, teachState, teachStep);
			}
		}
	}
	
	public System.Collections.IEnumerator OnTeachClick(GameObject gameObject)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GameTeachHandler OnTeachClick teachState: " + teachState + ", teachStep: " + teachStep);

		// Forwards the tap to the real weapon button so it also acts in game.
		if(teachStateData[teachState][teachStep][0] == Teach_Action_Button)
			inputControl.onButtonPress(inputControl.weaponButton[teachStateData[teachState][teachStep][1]].gameObject);
		
		// For button 0 the press is held until a later frame, then released.
		if(teachStateData[teachState][teachStep][0] == Teach_Action_Button && teachStateData[teachState][teachStep][1] == 0) {			
			yield return 2;
			inputControl.onButtonRelease(inputControl.weaponButton[teachStateData[teachState][teachStep][1]].gameObject);
		}
			
		showGameTeach(false, teachState, teachStep);
	}
	
	public void OnTeachDrag()
	{
		if(Debug.isDebugBuild)
			Debug.Log("GameTeachHandler OnTeachDrag teachState: " + teachState + ", teachStep: " + teachStep);
		
		showGameTeach(false, teachState, teachStep);
	}

	public int getTeachStep()
	{
		return teachStep;
	}
	
	private bool wasDragging;
	public void OnPress(GameObject go, bool isPressed)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GameTeachHandler OnPress isPressed: " + isPressed);
		
		// A drag step ends only when a press lifts after at least one drag; a plain tap does
		// nothing.
		if(!isPressed && wasDragging) {
			wasDragging = false;
			
			OnTeachDrag();
		}
	}

    public void OnDrag(GameObject go, Vector2 delta)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GameTeachHandler OnDrag delta: " + delta);
		
		wasDragging = true;
	}
}
