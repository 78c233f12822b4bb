/*
 * Keeps the most recent shells, up to maxAmounts, parented under one manager object that is
 * created on first use; adding past the limit destroys the oldest first. getDistanceCanAdd lets
 * callers skip shells beyond farDistance.
 */
using UnityEngine;

[System.Serializable]
public class ShellAmountManager : MonoBehaviour {
	
	[System.NonSerialized]
	static ShellAmountManager instance;
	public object ClearAllObject;
	
	public int maxAmounts = 20;
	public System.Collections.Generic.List<GameObject> objectArray;
	
	public float farDistance = -8.0f;
	
	// Use this for initialization
	public void Start () {
		
		if(instance==null) instance = this;
		
	}
	
	public static void createObject(){
		
		if(instance==null){
			GameObject myObject = new GameObject("ShellAmountManager");
			instance = myObject.AddComponent(System.Type.GetType("ShellAmountManager")) as ShellAmountManager;
			instance.objectArray = new System.Collections.Generic.List<GameObject>();
		}
		
	}
	
	public static void Init( int maxamount ){
		
		if(instance==null) createObject();
		else Clear();
		
		// The new limit applies to later Add calls; when a manager already exists, Init empties
		// its list first.
		instance.maxAmounts = maxamount;
		
	}
	
	public static bool getDistanceCanAdd( float distance_z ){
		
		if(instance==null) createObject();
		
		// Positions behind farDistance are refused: with -8, a z of -10 returns false and -8
		// returns true.
		if( instance.farDistance > distance_z ) return false;
		
		return true;
		
	}
	
	public static void Add(GameObject go){
		
		// 쉘이 넘어갈경우 먼저 생성된 애들부터 파기.
		
		if(instance==null) createObject();
		
		GameObject eachObject = null;
		if(instance.objectArray.Count >= instance.maxAmounts){
			
			eachObject = instance.objectArray[0];
			
			if(eachObject!=null) Destroy(eachObject);
			
			instance.objectArray.RemoveAt(0);
			
		}
		
		instance.objectArray.Add(go);
		go.transform.parent = instance.transform;
		
	}
	
	/// <summary>
	/// Requires an existing manager; Init calls this only when one exists.
	/// </summary>
	public static void Clear(){
		
		GameObject eachObject = null;
		
		if(instance.objectArray.Count > 0){
			
			for( int i=0; i < instance.objectArray.Count; i++ ){
				
				eachObject = instance.objectArray[i];
			
				Destroy(eachObject);
				
			}
			
			instance.objectArray.Clear();
			
		}
		
	}
	
}
