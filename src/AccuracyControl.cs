/*
 * Turns weapon accuracy and recoil settings into a drifting aim offset, measured from the screen
 * centre, and a separate random shot position. SetAimData builds the spread and recoil amounts and
 * must run after Start, because it multiplies by RealScaleY, which is zero until Start sets it.
 * Each shot calls GetAimDeviationPos, which raises and scatters deviationAimPos and clamps it
 * through CheckRectRange. Update then waits about one frame and pulls the offset back toward zero.
 * When both axes reach zero it resets the direction and the shot count.
 */
using UnityEngine;

[System.Serializable]
public class AccuracyControl : MonoBehaviour {
	//準確度
	float accuracyDeviationUnit = 1;//準確度偏移單位
	public int accuracyLv;//準確等級
	public float accuracyShakeResume=3;//現在單位一秒降低 持有武器的 準確度偏移單位 歸零
	public Vector2 accuracyShakeResumeV2;//現在單位一秒降低 持有武器的 準確度偏移單位 歸零
	/// <summary>
	/// Set on every shot so that, once recovery starts, Update recomputes the return speed once
	/// from the new deviation direction.
	/// </summary>
	bool isAccuracyShakeResumeV2;
	public float accuracyShakeNum;//開槍後準心抖動幅度

	//後座力
	float recoilUnit = 2;//後座力單位
	public int recoilLv;//後座力等級
	public float recoilNum;//發射出後，導致目標瞄準點向上解除單位值

	//以上兩者是用來決定最小準心偏移
	
	public Vector2 deviationAimPos;//遊戲中目標點的偏移量<以螢幕為座標中心原點>
	public Vector2 hitPos;//射出位置

	/// <summary>
	/// Holds the frame time of the last shot. Update counts it down to zero before the aim starts
	/// to recover.
	/// </summary>
	public float upCnts;//槍射出後時間計數

	//安全範圍
	public Rect AttackRangeRect = new Rect(-40,-50,40,50);
	
	float recoveryTime;
	public bool isRecoil;
	
	/// <summary>
	/// Counts shots through CheckRectRange. Update clears it when the aim has fully recovered, and
	/// edge bounces change direction only after more than five shots.
	/// </summary>
	int FireCnt;
	public int TrajectoryToDirection;//規定單方彈道修正<1往工方 -1往左方>
	bool isRrapidFire;
	public float aimYResume=0;

	float RealScaleY;

	bool isPlay;

	public bool testSet;

	public virtual void Start()
	{
		RealScaleY = Paladin.Util.ScreenParameter.getRealScaleY();
		// With a scale of 1 this gives x -5, y -15, width 5 and height 18.
		AttackRangeRect = new Rect(-5*RealScaleY,-15*RealScaleY, 5*RealScaleY,18*RealScaleY);
	}
	
	public virtual void ResetData()
	{
		upCnts = 0;
		deviationAimPos.x=0;
		deviationAimPos.y=0;
		isRecoil = false;
		
		// Integer Random.Range leaves out the upper bound, so this gives -1, 0 or 1.
		TrajectoryToDirection = Random.Range(-1,2);
	}

	public virtual void SetAimData(bool is_rrapid_fire,int accuracy_lv,float accuracy_unit,float shake_resume,
	                                                   int recoil_lv,float recoil_unit,float recoil_resume,float recovery_time)
	{
		isRrapidFire = is_rrapid_fire;
		recoveryTime = recovery_time;

		accuracyDeviationUnit = accuracy_unit*RealScaleY;
		accuracyLv = accuracy_lv;
		// For example, unit 1, scale 1 and level 5 give a shake of 0.5.
		accuracyShakeNum = accuracyDeviationUnit*accuracyLv/10;
		accuracyShakeResume = shake_resume*RealScaleY;

		// Splits the return speed across the axes by the direction of the current deviation. The
		// absolute values are kept because Update applies the sign itself, and a zero deviation
		// gives zero speed.
		accuracyShakeResumeV2 = deviationAimPos.normalized * accuracyShakeResume;
		accuracyShakeResumeV2 = new Vector2(Mathf.Abs(accuracyShakeResumeV2.x), Mathf.Abs(accuracyShakeResumeV2.y));

		recoilUnit = recoil_unit*RealScaleY;
		recoilLv = recoil_lv;
		recoilNum = recoilUnit*recoilLv;


	}

	public virtual Vector2 GetAimDeviationPos ()
	{
		Vector2 clampedDeviation = new Vector2(0,0);
		
		isRecoil = true;
		// With a shake of 0.5 and a unit of 1: minNum is 1, yMaxNum is 3, ymin is 4 and xMaxNum is
		// 2.
		float minNum = accuracyShakeNum+accuracyShakeNum;
		float yMaxNum = minNum+minNum+ accuracyDeviationUnit;//瞄準偏移最大值
		float ymin = minNum + minNum +minNum + accuracyDeviationUnit;//瞄準偏移最大值
		float xMaxNum = minNum + accuracyDeviationUnit;//瞄準偏移最大值
		
		hitPos = deviationAimPos;//射出位置
		// hitPos keeps the offset from before the shot, while the displayed aim climbs by
		// recoilNum.
		deviationAimPos.y = deviationAimPos.y + recoilNum;//後座力使得顯示準心偏移(往上)
		
		// In rapid fire the direction stays the same from shot to shot, so the spread drifts to
		// one side until CheckRectRange or a full recovery changes it.
		if(!isRrapidFire)
			TrajectoryToDirection = Random.Range(-1,2);//每次射出都重新定義射出方向

		if(TrajectoryToDirection == 0)
			deviationAimPos.x = deviationAimPos.x + Random.Range(-xMaxNum,xMaxNum);//亂數取得目標點偏移(x)
		else if(TrajectoryToDirection > 0)
			deviationAimPos.x = deviationAimPos.x + Random.Range(0,yMaxNum);//亂數取得目標點偏移(x)
		else
			deviationAimPos.x = deviationAimPos.x - Random.Range(0,yMaxNum);//亂數取得目標點偏移(x)
	

		// The vertical scatter only adds, from 0 up to ymin, on top of the recoil.
		deviationAimPos.y = deviationAimPos.y + Random.Range(0,ymin);
		
		if(TrajectoryToDirection == 0)
			hitPos.x = hitPos.x + Random.Range(-minNum,minNum);//亂數取得射出位置(x)
		else if(TrajectoryToDirection > 0)
			hitPos.x = hitPos.x + Random.Range(0,minNum);//亂數取得射出位置(x)
		else
			hitPos.x = hitPos.x - Random.Range(0,minNum);//亂數取得射出位置(x)
	
		// The shot position scatters within minNum only, which is narrower than the displayed aim.
		hitPos.y = hitPos.y + Random.Range(-minNum,minNum);//亂數取得射出位置(y)
		
		clampedDeviation.x = deviationAimPos.x;
		clampedDeviation.y = deviationAimPos.y;
		
		clampedDeviation = CheckRectRange(AttackRangeRect,clampedDeviation);
		deviationAimPos.x = clampedDeviation.x;
		deviationAimPos.y = clampedDeviation.y;
		// Recovery in Update waits until this countdown has run out.
		upCnts = Time.deltaTime;//開始
		
		isPlay = true;
		isAccuracyShakeResumeV2 = true;
		return deviationAimPos;
	}



	public virtual Vector2 CheckRectRange(Rect range,Vector2 point)
	{
		Vector2 clamped = point;
		
		FireCnt++;//每次射出都計數
		
		if(!range.Contains(point))//如果準心顯示準心不存在Rect設定的範圍內
		{
			// For a width of 5 the clamp lands anywhere within ±1 of the edge.
			float offset = range.width/5;
			
			if(point.x >= range.width)
			{
				clamped.x = range.width+Random.Range(-offset,offset);
				// After more than five shots, a push past the right side turns the drift left.
				// Past the left side it turns the drift right, and past the top a neutral drift
				// becomes random.
				if(FireCnt > 5 && TrajectoryToDirection >= 0)
					TrajectoryToDirection = -1;//所以產生一個偏移值
			}
			else if(point.x <= range.x)
			{
				clamped.x = range.x+Random.Range(-offset,offset);//那麼就把他帶回安全範圍內
				if(FireCnt > 5 && TrajectoryToDirection <= 0)
					TrajectoryToDirection = 1;
			}
			
			if(point.y >= range.height)
			{
				clamped.y = range.height+Random.Range(-offset,offset);
				if (TrajectoryToDirection == 0)
					TrajectoryToDirection = Random.Range(-1,2);
			}
			else if(point.y <= range.y)
				clamped.y = range.y+Random.Range(-offset,offset);
		}
		return clamped;
	}
	
	public virtual Rect GetMaxAttackRange()
	{
		Rect outRect = new Rect(0,0,0,0);
		// For recoil level 2, recoil unit 2, shake 0.5 and unit 1: x and y are -4.5, and width and
		// height are 4.5.
		outRect.x = -(recoilLv*recoilUnit+accuracyShakeNum*accuracyDeviationUnit);
		outRect.width = -outRect.x;
		
		outRect.y = outRect.x;
		outRect.height = -outRect.y;

		return outRect;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(isRecoil)
		{
			if(upCnts == 0)//脫離開始修正準心值的條件
			{
				//每秒修正值 = 損耗值   上限是修正值為零  主要是計算時間切片.
			//  0   m/s   準心變大
				//var 3m/s 準心回正
				if(isAccuracyShakeResumeV2)
				{
					isAccuracyShakeResumeV2 = false;
					// For example, a deviation of (3,4) with a resume of 3 gives speeds (1.8,2.4).
					// Both axes then reach zero after about 1.67 seconds.
					accuracyShakeResumeV2 = deviationAimPos.normalized * accuracyShakeResume;
					accuracyShakeResumeV2 = new Vector2(Mathf.Abs(accuracyShakeResumeV2.x), Mathf.Abs(accuracyShakeResumeV2.y));
				}
				
				if(deviationAimPos.x > 0)
				{
					deviationAimPos.x = deviationAimPos.x - accuracyShakeResumeV2.x*Time.deltaTime;
					// Clamping stops the offset from overshooting past zero into the opposite
					// sign.
					if(deviationAimPos.x < 0)
						deviationAimPos.x = 0;
				}
				else if(deviationAimPos.x < 0)
				{
					deviationAimPos.x = deviationAimPos.x + accuracyShakeResumeV2.x*Time.deltaTime;
					if(deviationAimPos.x > 0)
						deviationAimPos.x = 0;
				}
				
				if(deviationAimPos.y > 0)
				{
					deviationAimPos.y = deviationAimPos.y - accuracyShakeResumeV2.y*Time.deltaTime;
					if(deviationAimPos.y < 0)
						deviationAimPos.y = 0;
				}
				else if(deviationAimPos.y < 0)
				{
					deviationAimPos.y = deviationAimPos.y + accuracyShakeResumeV2.y*Time.deltaTime;
					if(deviationAimPos.y > 0)
						deviationAimPos.y = 0;
				}
				
				// After ResetData, the direction is set back to neutral instead of ResetData's
				// random pick.
				if(deviationAimPos.x == 0 && deviationAimPos.y == 0)
				{
					ResetData();
					FireCnt = 0;
					TrajectoryToDirection = 0;
					aimYResume = 1;
				}
			}
			else
			{
				// isPlay is cleared here, so getIsPlay is true only from the shot until the next
				// Update.
				upCnts -= Time.deltaTime;
				isPlay = false;
				if(upCnts <=0)
					upCnts = 0;
			}
		}
	}
	
	public virtual bool getIsPlay()
	{
		return isPlay;
	}
	
	public virtual void setEnable(bool y_n)
	{
		ResetData();
	}
	
}
