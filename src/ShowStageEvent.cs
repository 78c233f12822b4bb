/*
 * Public methods that show or hide three stage objects, destroy this object or its whole root, and
 * display a level as two numbers. SetLevel builds each number from LevelNumberObject under its
 * dummy transform and replaces any number shown before.
 */
using UnityEngine;

[System.Serializable]
public class ShowStageEvent : MonoBehaviour {
	public GameObject Stage1;
	public GameObject Stage2;
	public GameObject Stage3;
	
	public int LevelBig = 1;
	public int LevelSmall = 1;
	public Transform DummyLevelBig;
	public Transform DummyLevelSmall;
	/// <summary>
	/// Number prefabs indexed by value minus one, so element 0 shows 1.
	/// </summary>
	public GameObject[] LevelNumberObject;
	
	private GameObject LevelBigObject;
	private GameObject LevelSmallObject;
	
	//--------------------------------------------------------------------------------
	// public function set up
	//--------------------------------------------------------------------------------
	public virtual void SetLevel( int lb, int ls){
		// Missing dummies or an empty prefab list end the call before any field or object changes.
		if( DummyLevelBig == null || DummyLevelSmall == null || LevelNumberObject.Length == 0 ){
			if( Debug.isDebugBuild ) Debug.LogError(" *SetLevel() - DummyLevelBig or DummyLevelSmall or LevelNumberObject is Empty !");
			return;
		}
		
		LevelBig = lb;
		LevelSmall = ls;
		
		// A zero value is logged in debug builds and treated as 1; other values index the array
		// directly, so 3 uses LevelNumberObject[2].
		if( LevelBig == 0 ){
			if( Debug.isDebugBuild ) Debug.LogError(" *SetLevel() - LevelBig   == 0 " );
			LevelBig = 1;
		}
		if( LevelSmall == 0 ){
			if( Debug.isDebugBuild ) Debug.LogError(" *SetLevel() - LevelSmall  == 0 " );
			LevelSmall = 1;
		}
		
		// Clear Up Old Object
		if( LevelBigObject != null )
			Destroy( LevelBigObject );
		// The new number is parented to its dummy so it moves with that transform.
		LevelBigObject = Instantiate(LevelNumberObject[LevelBig-1], DummyLevelBig.position, DummyLevelBig.rotation) as GameObject;
		LevelBigObject.transform.parent = DummyLevelBig;
		
		if( LevelSmallObject != null )
			Destroy( LevelSmallObject );
		LevelSmallObject = Instantiate(LevelNumberObject[LevelSmall-1], DummyLevelSmall.position, DummyLevelSmall.rotation) as GameObject;
		LevelSmallObject.transform.parent = DummyLevelSmall;
	}
	
	//--------------------------------------------------------------------------------
	// public function : event update...
	//--------------------------------------------------------------------------------
	
	// event : close Stage1
	public virtual void Close1(){
		// Deactivates the stage and all its children; a missing reference only logs in debug
		// builds, and the other Close and Open methods follow the same pattern.
		if( Stage1 != null )
			Stage1.SetActiveRecursively( false );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Close1() - Stage1  is Empty !");
		}
	}
	
	// event : close Stage2
	public virtual void Close2(){
		if( Stage2 != null )
			Stage2.SetActiveRecursively( false );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Close2() - Stage2  is Empty !");
		}
	}
	
	// event : close Stage3
	public virtual void Close3(){
		if( Stage3 != null )
			Stage3.SetActiveRecursively( false );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Close3() - Stage3  is Empty !");
		}
	}
	
	// event : open Stage1
	public virtual void Open1(){
		// Reactivates the stage and all its children, undoing Close1.
		if( Stage1 != null )
			Stage1.SetActiveRecursively( true );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Open1() - Stage1  is Empty !");
		}
	}
	
	// event : open Stage2
	public virtual void Open2(){
		if( Stage2 != null )
			Stage2.SetActiveRecursively( true );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Open2() - Stage2  is Empty !");
		}
	}
	
	// event : open Stage3
	public virtual void Open3(){
		if( Stage3 != null )
			Stage3.SetActiveRecursively( true );
		else{
			if( Debug.isDebugBuild ) Debug.LogError(" *Open3() - Stage3  is Empty !");
		}
	}
	// event : delete myself
	public virtual void DelMySelft(){
		// Removes only this object and its children.
		Destroy( gameObject );
	}
	// event : delete root object
	public virtual void DelRoot(){
		// Destroys the top object of this hierarchy, and with it everything under it, including
		// this object.
		Destroy( transform.root.gameObject );
	}
}
