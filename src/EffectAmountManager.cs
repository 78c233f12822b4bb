/*
 * Pools spawned effect objects in numbered slots, each slot holding at most a set number of live
 * instances under one manager object. addObject creates instances until a slot is full, then asks
 * getNextObject for an existing instance to move and replay. Priorities attached through
 * EffectObject decide which live effects may be taken over. A static counter, reset each frame by
 * Update, limits how many spawns in one frame play or keep their sound. init and clearObject reset
 * the pools, and playParticleSystem spawns unpooled effects that destroy themselves.
 */
using UnityEngine;

[System.Serializable]
public class EffectAmountManager : MonoBehaviour {

	[System.NonSerialized]
	private static EffectAmountManager instance;

	/// <summary>
	/// Per-slot limits, indexed by the same slot number addObject takes; a 0 makes addObject return
	/// null for that slot.
	/// </summary>
	public int[] maxAmounts = new int[]{6,6,6,6,6,6,6,6,6,6,6,6,6,6,6,6,6,6,6,8,8,6,6,6,1,1,1,6};

	private System.Collections.Generic.List<GameObject>[] objectArray;

	/// <summary>
	/// Counts spawns in the current frame for the sound limit; it is static, so every caller shares
	/// it.
	/// </summary>
	[System.NonSerialized]
	static int oneTimeNumCnt;
	
	/// <summary>
	/// How many spawns per frame may have sound; with the default 1, only the first spawn in a
	/// frame plays it.
	/// </summary>
	[System.NonSerialized]
	public static int oneTimeNum = 1;
	
	public EffectAmountManager()
	{
		// Every pool starts with an empty list, so a manager placed in the scene, or one init gave
		// fewer limits, can take any index.
		objectArray = new System.Collections.Generic.List<GameObject>[maxAmounts.Length];
		for(int i=0;i<objectArray.Length;i++) objectArray[i] = new System.Collections.Generic.List<GameObject>();
	}
	
	// Use this for initialization
	public void Start () 
	{
		// The first manager to start becomes the shared instance that every static method uses.
		if(instance==null) instance = this;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Starts each frame's sound count from zero.
		oneTimeNumCnt = 0;
	}
	
	public static void init( int[] maxamount ){
		
		int i = 0;
		
		// Without a manager, one is created on a new object; otherwise its pooled objects are
		// destroyed first.
		if(instance==null){
			GameObject myObject = new GameObject("EffectAmountManager");
			instance = myObject.AddComponent(System.Type.GetType("EffectAmountManager")) as EffectAmountManager;
			// A longer limit list is only logged and changes nothing; a shorter one overwrites
			// just the first entries, so four values replace slots 0 to 3 of the 28 and later
			// slots keep their defaults.
			if(maxamount.Length > instance.maxAmounts.Length){
				if(UnityEngine.Debug.isDebugBuild) Debug.LogError(" EffectAmountManager - Init maxamount.Length is Over maxAmounts.Length!");
			}else{
				for(i=0;i<maxamount.Length;i++){
					if(UnityEngine.Debug.isDebugBuild) Debug.Log(" EffectAmountManager - Init maxamount["+ i + "]:" + maxamount[i] + " ,instance.maxAmounts[i]:" + instance.maxAmounts[i]);
					instance.objectArray[i] = new System.Collections.Generic.List<GameObject>();
					instance.maxAmounts[i] = maxamount[i];
				}
			}
		}else{
			clearObject();
			if(maxamount.Length > instance.maxAmounts.Length){
				if(UnityEngine.Debug.isDebugBuild) Debug.LogError(" EffectAmountManager - Init maxamount.Length is Over maxAmounts.Length!");
			}else{
				for(i=0;i<maxamount.Length;i++){
					if(UnityEngine.Debug.isDebugBuild) Debug.Log(" EffectAmountManager - Init maxamount["+ i + "]:" + maxamount[i] + " ,instance.maxAmounts[i]:" + instance.maxAmounts[i]);
					instance.objectArray[i] = new System.Collections.Generic.List<GameObject>();
					instance.maxAmounts[i] = maxamount[i];
				}
			}
		}
		
	}
	
	public static GameObject addObject( int _idx, GameObject _go, Vector3 _pos, Quaternion _quaterion ){
		// Priority 128 marks a plain effect, so no EffectObject is attached to it.
		return addObject( _idx, _go, _pos, _quaterion, 128, false );
	}
	
	public static GameObject addObject( int _idx, GameObject _go, Vector3 _pos, Quaternion _quaterion, int one_time_num ){
		return addObject( _idx, _go, _pos, _quaterion, 128, false, one_time_num );
	}
	
	public static GameObject addObject( int _idx, GameObject _go, Vector3 _pos, Quaternion _quaterion, int _priority, bool _is_break ){
		return addObject( _idx, _go, _pos, _quaterion, _priority, _is_break, 0 );
	}
	
	public static GameObject addObject( int _idx, GameObject _go, Vector3 _pos, Quaternion _quaterion, int _priority, bool _is_break, int one_time_num ){
		
		int i = 0;
		
		if(instance==null){
			GameObject eamanager_go = new GameObject("EffectAmountManager");
			instance = eamanager_go.AddComponent(System.Type.GetType("EffectAmountManager")) as EffectAmountManager;
		}
		
		if(instance.maxAmounts[_idx]==0) return null;
		
		GameObject go = null;
		AudioDynamicObjectOnStart audioObject = null;
		EffectObject effectData = null;
		
		// Adding one_time_num before the checks below uses up the frame's sound allowance early;
		// with oneTimeNum 1, a one_time_num of 1 raises the count to 1, so a reused effect plays
		// no sound and a new one has its sound turned off.
		oneTimeNumCnt += one_time_num;
		if(instance.objectArray[_idx].Count >= instance.maxAmounts[_idx]){
			
			// A full slot reuses an existing instance; null here means the request could not take
			// over any instance, so nothing is shown.
			go = getNextObject( _idx, _priority, _is_break );
			
			if(go==null) return null;
			
			go.transform.position = _pos;
			go.transform.rotation = _quaterion;
			
			if(_priority<128){
				effectData = go.GetComponent<EffectObject>();
				if(effectData==null) effectData = go.AddComponent<EffectObject>();
				effectData.setEffectData( _priority, _is_break );
			}
			
			// Only reused objects are told to play a sound; fresh instances are instead silenced
			// once the frame's allowance is used.
			if( oneTimeNumCnt++ < oneTimeNum ){
				audioObject = go.GetComponent<AudioDynamicObjectOnStart>();
				if(audioObject) audioObject.PlaySoundRand();
			}
			
		}else{
			go = Instantiate( _go, _pos, _quaterion ) as GameObject;
			instance.objectArray[_idx].Add(go);
			go.transform.parent = instance.transform;
			
			if(_priority<128){
				effectData = go.AddComponent<EffectObject>();
				effectData.setEffectData( _priority, _is_break );
			}
			
			if(oneTimeNumCnt++ >= oneTimeNum){
				audioObject = go.GetComponent<AudioDynamicObjectOnStart>();
				if(audioObject) audioObject.SetTurnOff(true);
			}
		}
		
		// Stop then Play restarts every child particle system from the beginning, which a moved,
		// reused object needs.
		ParticleSystem[] g_particleSystem = go.GetComponentsInChildren<ParticleSystem>();
		for(i=0;i<g_particleSystem.Length;i++) {
			if(g_particleSystem[i]!=null){
				g_particleSystem[i].Stop();
				g_particleSystem[i].Play();
			}
		}
		
		return go;
		
	}
	
	public static void playParticleSystem( GameObject _go, Vector3 _pos, Quaternion _quaterion ){
		playParticleSystem( _go, _pos,  _quaterion, 1.0f, true );
	}
	
	public static void playParticleSystem( GameObject _go, Vector3 _pos, Quaternion _quaterion, float time_to_destroy, bool use_Lifetime ){
		
		// The manager instance must already exist, since the copy is parented to it.
		GameObject go = Instantiate( _go, _pos, _quaterion ) as GameObject;
		go.transform.parent = instance.transform;
		
		if( use_Lifetime ){
			ParticleSystem[] g_particleSystem = go.GetComponentsInChildren<ParticleSystem>();
			// Lifetime mode waits for the longest start lifetime among child systems: lifetimes of
			// 0.5 and 2 destroy the copy after 2 seconds, and no systems gives 0.
			float targetLifetime = 0;
			for(int i=0;i<g_particleSystem.Length;i++){
				if(targetLifetime < g_particleSystem[i].startLifetime) targetLifetime = g_particleSystem[i].startLifetime;
			}
			
			Destroy( go, targetLifetime );
		}else{
			Destroy( go, time_to_destroy );
		}
		
	}
	
	/// <summary>
	/// Destroys every pooled instance and empties its list while keeping the limits; does nothing
	/// before a manager exists.
	/// </summary>
	public static void clearObject(){
		
		if(instance==null) return;
		
		GameObject go = null;
		
		for(int i=0;i<instance.objectArray.Length;i++){
			
			if(instance.objectArray[i]==null || instance.objectArray[i].Count == 0) continue;
			
			for( int j=0; j < instance.objectArray[i].Count; j++ ){
				
				go = instance.objectArray[i][j];
				Destroy(go);
				
			}
			
			instance.objectArray[i].Clear();
			
		}
		
	}
	
	/// <summary>
	/// Scans the slot oldest first and takes the first object that has no EffectObject, whose
	/// priority number is at least the request's, or that is marked breakable, so a lower number
	/// wins. The taken object moves to the end of the list and becomes the newest.
	/// </summary>
	public static GameObject getNextObject( int _idx, int _priority, bool _is_break ){
		
		GameObject nextObj = null;
		
		int i=0;
		
		EffectObject effectObject = null;
		
		int nCount = instance.objectArray[_idx].Count;
		for( i=0; i < nCount; i++ ){
			
			nextObj = instance.objectArray[_idx][i];
			effectObject = nextObj.GetComponent<EffectObject>();
			if(effectObject){
				if( _priority <= effectObject.priority || effectObject.isBreak ) {
					break;
				}
			}else{
				break;
			}
			
		}
		
		// When the scan of a full slot finds nothing, a request below 128 still takes the oldest
		// object: with six effects at priority 10, a request at 50 reuses index 0, while a request
		// at 128 gets null.
		if( i == instance.maxAmounts[_idx] ){
			if( _priority < 128 ){
				i = 0;
				nextObj = instance.objectArray[_idx][i];
				instance.objectArray[_idx].RemoveAt(i);
				instance.objectArray[_idx].Add(nextObj);
			}else{
				nextObj = null;
			}
		}else{
			instance.objectArray[_idx].RemoveAt(i);
			instance.objectArray[_idx].Add(nextObj);
		}
		
		return nextObj;
		
	}
	
}
