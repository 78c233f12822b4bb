/*
 * Tracks a model's hit points and turns damage into hurt, interrupt and death behaviour. Callers
 * seed hp and attack power through setDamageHP or setHP, may store force data with the setters,
 * then call applyDamage. applyDamage lowers hp, starts the hurt timer through setHurt, raises the
 * hit or interrupt delegates, and at zero either calls dead() or hands death to the AI script,
 * then reports the kill to the game control. dead() swaps in the death object or the death
 * animator, detaches props, may spawn an explosion and plays a death sound. Update runs the hurt,
 * enlarged-head and delayed-destroy timers that these calls start.
 */
using UnityEngine;

[System.Serializable]
public class ModelHP : MonoBehaviour
{
	/// <summary>
	/// Any value below 0.5 counts as dead everywhere in this class; for example, 0.4 is treated as
	/// already killed.
	/// </summary>
	public float hp = 100f;
	private float originalHP = 100f;
	public int attackPower = 100; // 受到攻擊的傷害力
	public bool isHurt;
	public float hurtTime = 0.3f;
	/// <summary>
	/// setHurt starts this at minus one frame's delta, so the first Update brings it back to about
	/// zero.
	/// </summary>
	private float hurtTimeCnt;	// 受傷時間計秒
    private bool canbeHurt = true;

	// 爆頭大頭
	public bool isBigHeadMode;
	public float bigHeadTime = 10.0f;
	private float bigHeadTimeCnt;
	private float originalBigHeadSize = 0f;

	/// <summary>
	/// Damage threshold: once damageCount reaches it, the model counts as interrupted. The
	/// one-argument applyDamage reloads it from the body animator's break number.
	/// </summary>
	public int interruptCount;	// 中斷次數
	private bool isInterrupt;	// 被中斷
	/// <summary>
	/// Grows with every hit, including hits taken while unDamage is set, until resetInterruptCount
	/// clears it.
	/// </summary>
	private float damageCount;

	private bool isHit;
	/// <summary>
	/// The force fields and hurtKind are stored only on the killing hit in the seven-argument
	/// applyDamage or through the setters. dead() later passes them to the death object.
	/// </summary>
	private float forcePower;	// 受力的大小
	private float forceRadius;	// 受到力的爆炸範圍
	private Vector3 forcePosition; // 受力爆炸的地點
	private HurtKind hurtKind;
	private bool isHitFly;

	private Effect_Level effectLevel; 

	private ModelBodyAnimator bodyScript;

	
	// 延遲se讓模型消失
	private bool isDead;
	/// <summary>
	/// Used both as the delay for the isDead timer in Update and as the destroy delay for animated
	/// range targets.
	/// </summary>
	private float timeToDestroy = 3;
	private float timeToDestoryCnt;

	/// <summary>
	/// Fetched lazily in applyDamage and setHurt. dead() only calls do_DEAD if one of those calls
	/// has already filled it.
	/// </summary>
	private AI_Base aiScript;

	public bool isPerformDeath = true; // 在ModelHP被關掉時呼叫Script使用
	public GameObject deadObject;
	private ModelDead deadScript;
	public bool isDestroyRagdoll = true; // 在移除ragDoll時依模型狀態決定淡出或爆炸特效
	public GameObject explosionObject; // 炸爛的ObjectName

	public Transform[] hitPointTF; // 紀錄特效的位置
	public GameObject hitParticle;
	public EFFECTKIND hitEffectKind;

	public Transform[] helmetPointTF;
	public GameObject helmetParticle;

	//person 
	public bool autoDoDead = true; // 是否要通知aiScript去做死亡的動作
	public bool isBoss;
	public bool isCivilian;

	//道具延遲銷毀
	public float timeToDestoryAssignObj = 3; // 銷毀assignObj的時間
	public GameObject[] assignObj; // 希望deadobj消失的時候，要把(例如：煙火)
	public float timeToDestoryRagdollAssignObj = 3; // 銷毀ragdollAssignObj的時間
	public GameObject[] ragdollAssignObj; // 希望dead的時候，不會消失要把(例如：煙火)
	/// <summary>
	/// When set, hits still count toward interruption and still start the hurt state, but hp does
	/// not drop.
	/// </summary>
	public bool unDamage = false;

	// 2014-05-24 改用event，希望透過呼叫event來使AI惆悵句，已做解偶
	public delegate void HPEvent();
    /// <summary>
    /// Raised only by the seven-argument applyDamage, on a hit that does not kill, outside the
    /// RangeTarget layer.
    /// </summary>
    public HPEvent getHitEvent;
    public HPEvent getInterruptEvent;
    public HPEvent startAI;
    public bool isCanByFlash = true;
	
	public bool isCar = false; // delete target是車子

	/// <summary>
	/// Caches the body animator. Several setters fetch it again if it is still null.
	/// </summary>
	void Awake()
	{
		bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
	}

	// Use this for initialization
	void Start () {
		interruptCount = 0;
		hurtTimeCnt = hurtTime;

		effectLevel = ConstInstance.getEffectLevel();
		// Picks the explosion prefab variant for the effect level. On High, any "_low" suffix is
		// removed and the full prefab is loaded. On Low, and on any other level, the "_low" prefab
		// is loaded unless the name already has it.
		if (explosionObject) {
			// 看是否能使用low 或 high的 derby
			string levelString = "";
			string derbyString = explosionObject.name;

			switch (effectLevel){
			case Effect_Level.Low:
				levelString = "";
				break;
			case Effect_Level.High:
				levelString = "_low";
				break;
			}

			if (levelString != "") {
				derbyString = derbyString.Replace(levelString, "");
				if (derbyString != explosionObject.name) explosionObject = Resources.Load("Prefab/particles/WeaponEffect/" + derbyString) as GameObject;
			}
			else {
				if (!derbyString.Contains("_low")) explosionObject = Resources.Load("Prefab/particles/WeaponEffect/" + derbyString + "_low") as GameObject;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// isHit is cleared on every Update while hurt, so getIsHit reports a hit for about one
		// frame. isHurt stays on for hurtTime seconds.
		if (isHurt == true) {
			isHit = false;
			hurtTimeCnt += Time.deltaTime;
			if (hurtTimeCnt > hurtTime) {
				hurtTimeCnt = hurtTime;
				isHurt = false;
				if (bodyScript) bodyScript.setHeadHurt(false);
			}
		}

		// Also picks up the original head size if setBigHeadMode could not get it. The head is
		// scaled by 1.5, and -1 turns the mode off.
		if (isBigHeadMode) {
			bigHeadTimeCnt += Time.deltaTime;
			// 計數大頭模式
			if(bigHeadTimeCnt >= bigHeadTime)
			{  // 大頭模式結束
				bigHeadTimeCnt = 0;
				isBigHeadMode = false;
				bodyScript.setBigHeadSize(originalBigHeadSize);
			}
			else
			{					
				if (originalBigHeadSize == 0 && bodyScript && bodyScript.headObj)  {
					originalBigHeadSize = bodyScript.getBigHeadSize() ;
					if (originalBigHeadSize > 0) { // 可成為爆頭
						bodyScript.setBigHeadSize(originalBigHeadSize*1.5f);
					}
					else if (originalBigHeadSize == -1) { // 完全不是爆頭的部位
						isBigHeadMode = false;
					}
				}
			}
		}	

		// Only the paths in dead() that do not destroy the object right away depend on this
		// delayed removal.
		if (isDead) {
			timeToDestoryCnt += Time.deltaTime;
			if (timeToDestoryCnt > timeToDestroy) {
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Damage is cut to an int; for example, 12.9 becomes an attackPower of 12. Both hp and
	/// originalHP are reset.
	/// </summary>
	public virtual void setDamageHP(float _damage, float _hp) {
		attackPower = (int)_damage;
		hp = _hp;
		originalHP = _hp;	

		if (bodyScript == null) bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
		if (bodyScript) bodyScript.setDamageHP(_damage, _hp);
	}

	// 設定傷害怪物的damage
	public virtual void setEnemyDamage(float _damage)
	{
		if (bodyScript == null) bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
		if (bodyScript) bodyScript.setEnemyDamage(_damage);
	}

	public virtual float getOriginalHP() {
		return originalHP;
	}

	public virtual float getHP() {
		return hp;
	}

	public virtual void setHP(float _hp) {
		originalHP = _hp;
		hp = _hp;
	}

	public virtual bool getIsHit(){
		return isHit ;
	}

	public virtual void setIsHit(bool isset) {
		isHit = isset;
	}

	/// <summary>
	/// Passes the damage as both arguments to the body animator's setDamageHP, and leaves this
	/// component's hp alone.
	/// </summary>
	public virtual void setWeaponDamage(float _damage){
		attackPower = (int)_damage;

		if (bodyScript == null) bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
		if (bodyScript) bodyScript.setDamageHP(_damage, _damage);
	}
	
	public virtual int getWeaponDamage(){
		return attackPower;
    }
    /// <summary>
    /// Reuses whatever force data was stored by earlier calls or setters. All of it is zero until
    /// something sets it.
    /// </summary>
    public virtual bool applyDamage(float damage, bool updateKill, HurtKind hurt_kind)
    {
        return applyDamage(damage, updateKill, hurt_kind, forcePower, forceRadius, forcePosition, isHitFly);
    }
	/// <summary>
	/// Returns true if this hit kills or the model cannot be hurt. It returns false for a live
	/// survivor or a model that was already dead, so a second hit on a corpse does not count a kill
	/// again.
	/// </summary>
	public virtual bool applyDamage(float damage, bool updateKill, HurtKind hurt_kind, float force_power, float force_radius, Vector3 force_pos, bool is_hit_fly){
		bool isDie = true;
		
		if (canbeHurt == false) {
			isDie = true;
		}
		else if (hp < 0.5f) { // 如果已死亡而少見的沒死的角色，再打攻擊
			if(Debug.isDebugBuild) Debug.Log(name + "** applyDamage HP <= 0 ");
			// This is the already-dead case: hp is clamped to zero and no death logic runs again.
			hp = 0;
			isDie = false;
		}else{
			if(Debug.isDebugBuild && hp<1) Debug.Log(name + "** applyDamage HP : " + hp + " , damage : " + damage);
			if (!unDamage) hp -= damage;
			damageCount += damage;
			
			// With interruptCount at 0 this is true after any hit, but the interrupt event below
			// only fires when interruptCount is above zero.
			if (damageCount >= interruptCount) {
				isInterrupt = true;
			}

			if (interruptCount > 0) {
				if (bodyScript == null) bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
				if (bodyScript)	isInterrupt |= bodyScript.weaponBreakAttack((int)damage);
			}

			if(Debug.isDebugBuild) Debug.Log("applyDamage = " + damage + " , now HP: " + hp + ",damageCount = " + damageCount + ",hurt_kind:" + hurt_kind + ",force_power:" + force_power + ",force_radius:" + force_radius + ",force_pos:" + force_pos);
			setHurt();
			// Example: hp 20 taking 30 damage drops to -10, is clamped to 0 and goes down the
			// death path. hp 100 taking 30 keeps 70 and gets the hurt handling.
			if (hp < 0.5f) {
				forcePower = force_power ;
				forceRadius = force_radius;
				forcePosition = force_pos;
				hurtKind= hurt_kind;
				isHitFly = is_hit_fly;
				hp = 0;

				if (!aiScript) aiScript = GetComponent("AI_Base") as AI_Base;
				bool set_killlog = true;
				// 如果是MoveTarget的話用自己的死亡動畫
				if (this.gameObject.layer == LayerMask.NameToLayer("RangeTarget")) {
					// Animated range targets play their own death clip and lose their movement AI,
					// and are destroyed after timeToDestroy without calling dead().
					if (this.transform.GetComponent<Animation> () ) {
						this.transform.GetComponent<Animation> ().Play ("TargetDead");
						MoveTargetAI targetAI = this.GetComponent<MoveTargetAI> ();
						if (targetAI) Destroy (targetAI);
						Destroy (this.gameObject,timeToDestroy);
					}
					else { // 炸掉玩家可打的物件
						// A DestroyScript handles the breakage itself, and the kill is not logged.
						DestroyScript ds = GetComponent("DestroyScript") as DestroyScript;
						if (ds != null) { // 有 破壞的script
							if(Debug.isDebugBuild) Debug.Log(name + "擊中可破壞的場景物件");
							ds.destroy(0);
							set_killlog = false; // 不算擊殺
						} else { // 沒有破壞script的
							// Gun and head-shot hits become a grenade hit with radius 50. Because
							// this happens before killNpc, such targets are logged without the gun
							// and head-shot flags.
							if (hurtKind == HurtKind.Gun) { // 如果是子彈傷害，兩破兩傷
								hurtKind = HurtKind.GrenadeBomb;
								forceRadius = 50;
							}

							if (hurtKind == HurtKind.HeadShot) { // 如果是爆頭，兩破兩傷
								hurtKind = HurtKind.GrenadeBomb;
								forceRadius = 50;
							}
							dead();
						}
					}
				}
				else {
					//1120 撞車秒殺的部分 由AI腳本處理延遲; 
					if (autoDoDead) dead(); else {
						bodyScript.openSmoke();
						aiScript.do_DEAD();
					}

				}

				// 擊殺++
				if (set_killlog) {
					// The flags come from the final hurtKind: gun or head shot, head shot alone,
					// whether the AI was flashed, and MGL.
					ConstInstance.gameControl.killNpc(this.gameObject, updateKill, (hurtKind == HurtKind.Gun || hurtKind == HurtKind.HeadShot), hurtKind == HurtKind.HeadShot, aiScript && aiScript.isFlashed, hurtKind == HurtKind.MGL);
				}
			}
			else{ // 被傷害後判斷條件

				if (this.gameObject.layer == LayerMask.NameToLayer("RangeTarget")) {
					if (this.transform.GetComponent<Animation> ()) this.transform.GetComponent<Animation> ().Play ("TargetHurt");
				}
				else {
					// Fires the hit delegate, then the interrupt delegate once the damage
					// threshold or the weapon-break check has set isInterrupt.
					if (getHitEvent != null) getHitEvent();
					if (interruptCount > 0) { // 如果有這個數值
						if (isInterrupt && getInterruptEvent != null) getInterruptEvent();
					}
				}
			}
			return hp < 0.5f;
			
		}
		
		return isDie;			
	}

	/// <summary>
	/// Simpler path: it ignores canbeHurt, fires no delegates, spawns a hit particle, and always
	/// logs the kill as a gun kill.
	/// </summary>
	public virtual bool applyDamage(float damage){
		bool isDie = true;

		if(hp < 0.5f) { // 如果已死亡而少見的沒死的角色，再打攻擊
			if(Debug.isDebugBuild) Debug.Log(name + "** applyDamage HP <= 0 ");
			hp = 0;
			isDie = false;
		}
		else{
			if(Debug.isDebugBuild && hp<1) Debug.Log(name + "** applyDamage HP : " + hp + " , damage : " + damage);
			createHitPointParticle();
			if (!unDamage) hp -= damage;
			damageCount += damage;
			// Reloaded on every hit, so the threshold follows the current break number of the body
			// animator.
			interruptCount = bodyScript.getBreakNum();
			if (damageCount >= interruptCount) {
				isInterrupt = true;
			}
			
			setHurt();
			if (hp < 0.5f) {
				hp = 0;
				dead();
				
				if (!aiScript) aiScript = GetComponent("AI_Base") as AI_Base;
				// 擊殺++
				ConstInstance.gameControl.killNpc(gameObject, false, true, false, false, false);
			}
			
			return hp < 0.5f;				
		}
		
		return isDie;			
	}
	
	/// <summary>
	/// Starts a new interrupt window. Until this is called, damage keeps adding up and isInterrupt
	/// stays set.
	/// </summary>
	public virtual void resetInterruptCount() {
		damageCount = 0;
		isInterrupt = false;
	}
	
	public virtual bool getIsInterrupt() {
		return isInterrupt;
	}
	
	public virtual void setForcePower(float power){
		forcePower = power;
	}

	public virtual void setForceRadius(float radius){
		forceRadius = radius;
	}

	public virtual void setForcePosition(Vector3 position){
		forcePosition = position;
	}

	/// <summary>
	/// The int is cast straight to HurtKind, which then drives dead()'s force effect and the
	/// kill-log flags.
	/// </summary>
	public virtual void setIsForceDead(int isforce) {
		hurtKind = (HurtKind)isforce;
	}

	public virtual void setHurt(){
		isHurt = true;
		// Negative so that the Update in the same or next frame adds its delta and lands near
		// zero, giving a full hurtTime of hurt state.
		hurtTimeCnt = -Time.deltaTime;
		isHit = true;
		if (bodyScript) bodyScript.setHeadHurt(true);

		if (!aiScript) aiScript = GetComponent("AI_Base") as AI_Base;
		// Exact type comparison, so only AI_VIP itself gets do_HIT, not subclasses.
		if(aiScript != null && typeof(AI_VIP) == aiScript.GetType()) {
			(aiScript as AI_VIP).do_HIT();
		}
	}

	// 設定大頭模式
	public virtual void setBigHeadMode(float time) {
		// Each call restarts the timer with the new duration, even if big-head mode is already on.
		bigHeadTime = time;
		bigHeadTimeCnt = 0;
		isBigHeadMode = true;

		// 取得大頭原始數值，如果沒有取得過才會執行
		if (originalBigHeadSize <= 0 && bodyScript) {
			// Read only while no positive size is cached. A value of 0 lets Update try again once
			// the head object exists.
			originalBigHeadSize = bodyScript.getBigHeadSize();	
			// -1 means the model has no head that can be enlarged; the next call asks again.
			if (originalBigHeadSize == -1) {
				isBigHeadMode = false;
				return; // 不設定大頭
			}
		}

		// A failed resize clears the cached size, so Update fetches it again and tries the 1.5x
		// scale on a later frame.
		if (originalBigHeadSize > 0) {
			if (!bodyScript.setBigHeadSize(originalBigHeadSize*1.5f)) { // 如果設定大頭成功的話，設定值會回傳
				originalBigHeadSize = 0;
			}
		}
	}

	public virtual void dead() {
		// Tells the animator to stop the break animation only for models that use an interrupt
		// threshold.
		if (interruptCount > 0) {
			if (bodyScript == null) bodyScript = GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
			if (bodyScript) bodyScript.weaponBreakAttack(); // 如果有被打碎，通知animator script要終止animation
		}
		
		// Arms the Update timer that destroys the object after timeToDestroy if nothing below
		// destroys it first.
		isDead = true;
		timeToDestoryCnt = 0;

		//爆炸物不能爆炸
		if(!isPerformDeath && explosionObject ) {
			// Runs only when isPerformDeath is off. The spawned explosion deals this model's
			// attackPower and is registered with the bomb effect manager at this position.
			GameObject tmpExplosionObject = Instantiate(explosionObject) as GameObject;
			//受傷害還是要能算傷害為NPC決定 
			Boom_Remover tmpexplosionscript = (Boom_Remover)tmpExplosionObject.GetComponent("Boom_Remover");
			if( tmpexplosionscript != null ){
				tmpexplosionscript.SetbombDamage(attackPower);
				tmpexplosionscript.SetbombEnemyDamage(attackPower);
			}
			if( tmpExplosionObject != null ){
				tmpExplosionObject.transform.position = transform.position;
				BombEffectAmountManager.Add(tmpExplosionObject);
			}//設定炸彈位置
		}
		
		
		//道具延遲消失
		if (timeToDestoryAssignObj > 0) {
			// Props are unparented so they outlive this object. Their particles are stopped so
			// they fade out, and they are destroyed after timeToDestoryAssignObj.
			if(assignObj.Length > 0){
				for(int i=0; i<assignObj.Length; i++){
					if(assignObj[i]){
						assignObj[i].transform.parent = null;
						ParticleSystem[] pss = assignObj[i].GetComponentsInChildren<ParticleSystem>();
						foreach (ParticleSystem ps in pss) {
							if (ps) ps.Stop ();
						}
						Destroy(assignObj[i],timeToDestoryAssignObj);
					}
				}
			}
		}
		
		// dead object
		if (isPerformDeath) {
			// With a death object, that object takes over the visuals. Without one, the body
			// switches to its death animator and the isDead timer removes it later.
			if (deadObject) {
				if (bodyScript) bodyScript.setDead();
				if (deadScript == null) deadScript = deadObject.GetComponent<ModelDead>();
				if (deadScript) {
					deadScript.isHitFly = isHitFly;
					deadScript.isDead = true;
					if (deadScript.flyPower > 0) deadScript.setMoveDirection(bodyScript.getMoveDirection());
					// removeTime is written several times. Later writes win: 3 for range targets,
					// then 2 when there is an explosion prefab, or 0 when isDestroyRagdoll is off.
					if (effectLevel == Effect_Level.High) deadScript.removeTime = 5;
					else if (this.gameObject.layer != LayerMask.NameToLayer("RangeTarget")) deadScript.lowEffectSet();

					// Copies the live pose onto the death object before force is applied, so the
					// body starts from the model's current stance.
					RecursiveDeepActivation(this.transform, deadObject.transform);
					if (this.gameObject.layer == LayerMask.NameToLayer("RangeTarget")) {
						// Range-target debris gets a random roll around z so repeated kills look
						// different.
						float z =  Random.Range(0, 360f);
						Vector3 v = deadObject.transform.localEulerAngles;
						v.z = z;
						deadObject.transform.localEulerAngles = v;
						deadScript.removeTime = 3;
					}
					
					deadScript.forceEffect(forcePower, forceRadius, forcePosition, (int)hurtKind);
					
					// 移走的動畫設定
					if (explosionObject) {
						deadScript.removeTime = 2;
						deadScript.explosionObject = explosionObject;
					}
					else if (isDestroyRagdoll == false) {
						deadScript.removeTime = 0; // 時間到馬上消失			
					}
				}

				// Unity destroys the object at the end of the frame, so the AI and sound code
				// below still runs.
				Destroy(this.gameObject);
				
			}
			else if (bodyScript) bodyScript.setDeadAnimator();	

		}
		else Destroy(this.gameObject);

		// 延遲呼叫，不知道為何前一行開始會把AI腳本搞掛
		if (autoDoDead && aiScript) aiScript.do_DEAD();
		// The sound plays if the enemy-death sound limit allows it, or always for the player. The
		// body's first audio source is used when there is one.
		if (AudioAmountManager.canPlayEnemyDeadSound() || bodyScript && bodyScript.isPlayer) {
			AudioDynamicObject ado = GetComponent("AudioDynamicObject") as AudioDynamicObject;
			// 播死音
			if (ado != null) {
				AudioSource source = null;
				if (bodyScript) source = bodyScript.getAudioSource1();
				
				if (source) ado.PlaySound(source);
				else ado.PlaySound();
				AudioAmountManager.setUsePlayEnemyDeadSound();
			}	
		}
			

	}
	
	/// <summary>
	/// Resets this component for reuse without destroying it. hp is not restored here; setHP or
	/// setDamageHP does that.
	/// </summary>
	public virtual void hideSelf(){
		gameObject.active = false;
		bodyScript.setRrevivalAnimator();
		isHit = false;
		isDead = false;
		timeToDestoryCnt = 0;
	}
	
	
	/// <summary>
	/// Matches children by name through Transform.Find on the direct children only. Destination
	/// children with no source match stay where they are.
	/// </summary>
	public virtual void RecursiveDeepActivation( Transform src , Transform dst )
	{
		dst.gameObject.active = true;
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform dstChild in dst) {
			// A direct-child name lookup, so duplicate child names map to the first match in the
			// source.
			Transform srcChild = src.Find(dstChild.name);
			
			if (srcChild) {
				RecursiveDeepActivation(srcChild , dstChild);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when no points or no particle are set.
	/// </summary>
	public virtual void createHitPointParticle(){

		if (hitPointTF.Length == 0 || hitParticle == null) return;

		// The int overload of Random.Range excludes the maximum; with 3 points the index is 0, 1
		// or 2.
		int index = Random.Range(0, hitPointTF.Length);
		EffectAmountManager.addObject((int)hitEffectKind, hitParticle, hitPointTF[index].position, hitPointTF[index].rotation);

	}
	
	public virtual void createHelmetPointParticle(){

		if (helmetPointTF.Length == 0 || helmetParticle == null) return;
		
		int index = Random.Range(0, helmetPointTF.Length);
		EffectAmountManager.addObject((int)EFFECTKIND.Helmet, helmetParticle, helmetPointTF[index].position, helmetPointTF[index].rotation);
		
	}
	
	/// <summary>
	/// When false, the seven-argument applyDamage reports death at once and leaves hp untouched;
	/// the one-argument overload ignores this flag.
	/// </summary>
	public virtual void setHurtStatus(bool _canbeHurt){
		canbeHurt = _canbeHurt;
	}
	
	public virtual void setRagdollAssignObj(GameObject[] _objs, float _time){
		ragdollAssignObj = _objs;
		timeToDestoryRagdollAssignObj =_time;
	}

	// loop的音效替代方案
	public virtual void playLoopSound(){
		// Plays the component's AudioSource from the start if one exists.
		if (GetComponent<AudioSource> ()) GetComponent<AudioSource> ().Play ();
	}
}
