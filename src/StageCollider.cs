/*
 * Spawns contact particles when stage objects touch this trigger and stops repeated contacts.
 * Start swaps each particle prefab for a detail variant chosen by effect level. OnTriggerEnter
 * then sorts the touching root by layer into a body group and an item or weapon group. It asks
 * checkEffect whether that root may show an effect now and spawns the matching particle. For most
 * matches it calls ignoreCollider, so those colliders stop touching this one. The StageObjEffect
 * component that checkEffect adds to each root holds the shared cooldown state.
 */
using UnityEngine;

[System.Serializable]
public class StageCollider:MonoBehaviour { 
	
	public GameObject object1Particle = null;
	public GameObject object2Particle = null;
	
	/// <summary>
	/// At High level, a prefab whose name contains "_low" is replaced by the one named without it;
	/// for example, "Spark_low" loads "Prefab/particles/WeaponEffect/Spark". At other levels, a
	/// prefab lacking "_low" is replaced by its "_low" variant.
	/// </summary>
	public virtual void loadDynamicResource () {
		
		Effect_Level effectLv = ConstInstance.getEffectLevel();
		string ext = effectLv == Effect_Level.High ? "_low":string.Empty;
		string full_name = null;
		
		if ( ext != string.Empty ){
			
			if( object1Particle ){		
				full_name = object1Particle.name.Replace(ext, string.Empty);
				if (full_name != object1Particle.name)
					object1Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/"+full_name);
			}
			if( object2Particle ){
				full_name = object2Particle.name.Replace(ext, string.Empty);
				if (full_name != object2Particle.name)
					object2Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/"+full_name);
			}
			
		}else{
			if( object1Particle ){		
				full_name = object1Particle.name;
				if(!full_name.Contains("_low"))
					object1Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/"+full_name+"_low");
			}
			if( object2Particle ){
				full_name = object2Particle.name;
				if(!full_name.Contains("_low"))
					object2Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/"+full_name+"_low");
			}
		}
	}
	
	public virtual void Start () {
		loadDynamicResource ();
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter(Collider other ) {
		
		// Layer tests use the root object, so a hit on any child collider counts as a hit on its
		// whole model.
		Transform other_tf = other.transform.root;
		int layer_num = other_tf.gameObject.layer;
		
		// Enemy counts only when object1Particle is set, while DeadObject and Hostage match
		// regardless; of these three, only DeadObject also gets ignoreCollider.
		if( ( object1Particle && layer_num == LayerMask.NameToLayer("Enemy") ) || 
			layer_num == LayerMask.NameToLayer("DeadObject")  ||
			layer_num == LayerMask.NameToLayer("Hostage")){
			
			if ( checkEffect(other_tf) ) {
				
				if(object1Particle)	EffectAmountManager.addObject(12, object1Particle, other.ClosestPointOnBounds(transform.position), Quaternion.FromToRotation( Vector3.forward, Vector3.up));
				if ( layer_num == LayerMask.NameToLayer("DeadObject")  )
					ignoreCollider( other_tf );
			}
		}else if( ( object2Particle && layer_num == LayerMask.NameToLayer("Item") ) || 
			layer_num == LayerMask.NameToLayer("Weapon") || 
			layer_num == LayerMask.NameToLayer("StageWeapon") || 
			layer_num == LayerMask.NameToLayer("DefenseWeapon") ||
			layer_num == LayerMask.NameToLayer("PlayerWeapon")){
			
			if ( checkEffect(other_tf) ) {
				if(object2Particle)	EffectAmountManager.addObject(13, object2Particle, other.ClosestPointOnBounds(transform.position), Quaternion.FromToRotation( Vector3.forward, Vector3.up));
				ignoreCollider( other_tf );
			}
		}
	}
	
	/// <summary>
	/// Returns false while the root's StageObjEffect is still active, so one root spawns at most
	/// one effect per cooldown; a missing component is added and counts as a fresh hit.
	/// </summary>
	public virtual bool checkEffect ( Transform _tf ) {
		
		bool isEffect = false;
		StageObjEffect objEffect = null;
		
		objEffect = _tf.GetComponent<StageObjEffect>();
		if ( objEffect ){
			if ( !objEffect.isEffect ){
				objEffect.setEnabledEffect();
				isEffect = true;
			}
		}else{
			objEffect = _tf.gameObject.AddComponent<StageObjEffect>();
			if ( objEffect ){
				objEffect.setEnabledEffect();
				isEffect = true;
			}
		}	
		
		return isEffect;
	}
	
	/// <summary>
	/// Does nothing unless this object has a Collider. A body animator's colliders take priority,
	/// then a weapon's collider list; only if neither component exists are all child colliders
	/// ignored. Null entries are skipped.
	/// </summary>
	public virtual void ignoreCollider ( Transform _tf ) {
		
		ModelWeaponBase sw_script = null;
		int cnt = 0;
		int aLength;
		Collider[] sc_col;
		
		ModelBodyAnimator body_script = _tf.GetComponent<ModelBodyAnimator>();
		if (GetComponent<Collider>()){
			if (body_script){
				
				if ( body_script.hitCollider )	Physics.IgnoreCollision(body_script.hitCollider, GetComponent<Collider>());
				for( cnt = 0; cnt < body_script.hitOtherCollider.Length; cnt++)
					if ( body_script.hitOtherCollider[cnt] )	Physics.IgnoreCollision(body_script.hitOtherCollider[cnt], GetComponent<Collider>());
				if ( body_script.headObj && body_script.headObj.GetComponent<Collider>() )	
					Physics.IgnoreCollision(body_script.headObj.GetComponent<Collider>(), GetComponent<Collider>());
				
			}else{
				
				sw_script = _tf.GetComponent<ModelWeaponBase>();
				if ( sw_script ){
					aLength = sw_script.allCollider.Length;
					for( cnt = 0; cnt < aLength; cnt++)
						if ( sw_script.allCollider[cnt] )	Physics.IgnoreCollision(sw_script.allCollider[cnt], GetComponent<Collider>());
					
				}else{
					
					sc_col = _tf.GetComponentsInChildren<Collider>();
					aLength = sc_col.Length;
					for( cnt = 0; cnt < aLength; cnt++)
						if ( sc_col[cnt] )	Physics.IgnoreCollision(sc_col[cnt], GetComponent<Collider>());
				}
			}
		}
	}
}
