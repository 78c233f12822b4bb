/*
 * A trigger volume whose behavior depends on targetKind. A MOVE_TARGET range destroys rigidbody
 * objects on the RangeTarget layer and reports a failure to the game control. A JAR_TARGET range
 * tells JarTargetAI objects on the PlayerWeapon layer when they enter (false) and leave (true).
 */
using UnityEngine;

[System.Serializable]
public class CollisionRange : MonoBehaviour {
	public RANGE_TARGET_KIND targetKind;
	public float timeToDestory;
	
	public virtual void OnTriggerEnter (Collider other) {
		GameObject targetObj = other.transform.gameObject;
		if( targetKind == RANGE_TARGET_KIND.MOVE_TARGET ){
			if( targetObj.layer == LayerMask.NameToLayer("RangeTarget") && targetObj && targetObj.GetComponent<Rigidbody>() ){
				// A positive timeToDestory delays the destruction by that many seconds; zero or
				// less destroys it at once, and the failure is reported either way.
				if( timeToDestory > 0 )
					Destroy( targetObj, timeToDestory );
				else
					Destroy( targetObj );
				
				ConstInstance.gameControl.appleObjectFail();
			}
		}else if( targetKind == RANGE_TARGET_KIND.JAR_TARGET ){
			if( targetObj.layer == LayerMask.NameToLayer("PlayerWeapon") ){
				JarTargetAI jar = targetObj.GetComponent<JarTargetAI>();
				if( jar ) jar.setExitTable( false );
			}
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		GameObject targetObj = other.transform.gameObject;
		if( targetKind == RANGE_TARGET_KIND.JAR_TARGET ){
			if( targetObj.layer == LayerMask.NameToLayer("PlayerWeapon") ){
				JarTargetAI jar = targetObj.GetComponent<JarTargetAI>();
				if( jar ) jar.setExitTable( true );
			}
		}
	}
}
