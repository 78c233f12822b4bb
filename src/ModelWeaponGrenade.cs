/*
 * A grenade weapon with two launch paths. The argument-free Fire uses addITweenGrenadeObject,
 * which spawns a grenade at a muzzle dummy or at the weapon, aims its Bomb at a target Transform
 * and then steps to the next muzzle. The damage-taking Fire overloads use throwGenerateStuff,
 * which removes any Bomb and drives the grenade's Rigidbody as a straight rocket or as a
 * distance-scaled lob. Start counts the muzzle dummies, and that count decides whether the weapon
 * stays visible after a shot or is hidden and, in OutDown, replaced by a dropped grenade.
 */
using UnityEngine;

[System.Serializable]
public class ModelWeaponGrenade : ModelWeaponBase
{
	/// <summary>
	/// Detachable part: readyFire drops a copy and deactivates it, and while it is inactive every
	/// spawned grenade loses its child of the same name.
	/// </summary>
	public GameObject safeObject;
	public GameObject outGrenadeObject;
	/// <summary>
	/// Added to the unit throw direction in lob throws, so the default 0.36 tilts each throw
	/// upward.
	/// </summary>
	public Vector3 CorrectPos = new Vector3(0f, 0.36f, 0f);
	/// <summary>
	/// Fixed rocket speed, and the base speed that pxval scales for lob throws.
	/// </summary>
	public float ThrowSpeed = 20f;
	
	// dummy Px setting
	public int pX = 26;
	/// <summary>
	/// With pX, the lob speed factor runs from pXMin at zero distance to pXMax at pX units;
	/// Mathf.Lerp clamps, so farther throws stay at pXMax.
	/// </summary>
	public float pXMin = 0.2f;
	public float pXMax = 1.25f;
	
	// dummy Py setting
	public int pY = 20;
	/// <summary>
	/// With pY, the y offset subtracted from the lob direction runs from pYMin at zero distance to
	/// pYMax at pY units, so short throws aim higher.
	/// </summary>
	public float pYMin = -0.3f;
	public float pYMax = 0.0f;
	
	// gun fire dummy
	public Transform dummyGunFire;
	public Transform[] dummyGunFireOther;
	/// <summary>
	/// -1 selects dummyGunFire; 0 and up index dummyGunFireOther, cycling after each iTween shot.
	/// Without dummyGunFire the cycle keeps to dummyGunFireOther.
	/// </summary>
	public int dummyGunFireUseIdx = -1;
	/// <summary>
	/// Number of muzzle dummies, set in Start; zero means the weapon itself is the launch point and
	/// is hidden after each iTween shot.
	/// </summary>
	private int dummyGunFireTotal = 0;
	
	public GameObject goGunFire;
	/// <summary>
	/// Muzzle flash made on first use and reparented to the current muzzle on each later shot.
	/// </summary>
	private GameObject dynamicGunFire;
	
	/// <summary>
	/// Example: a main dummy plus two others gives a total of 3; with no main dummy and an index of
	/// -1, the index moves to 0 so the cycle starts on dummyGunFireOther.
	/// </summary>
	public override void Start(){
		if( dummyGunFire ) dummyGunFireTotal = 1;
		else if( dummyGunFireUseIdx == -1 ) dummyGunFireUseIdx = 0;
		dummyGunFireTotal += dummyGunFireOther.Length;
	}
	
	/// <summary>
	/// Drops a physical copy of safeObject when ShellAmountManager allows one at this z position,
	/// and hides the original whether or not a copy was made.
	/// </summary>
	public override void readyFire(){
		if( safeObject ){
			GameObject go = null;
			// Add Rigidbody
			if( ShellAmountManager.getDistanceCanAdd(this.transform.position.z) ){
				
				go = (GameObject)Instantiate( safeObject, safeObject.transform.position, safeObject.transform.rotation );
				
				// Only a player's copy moves to the Player layer; other copies keep the layer of
				// the part they were cloned from.
				if( modelBodyScript != null && modelBodyScript.isPlayer )
					go.layer = LayerMask.NameToLayer("Player");
				
				go.AddComponent<Rigidbody>();
							
				// Add BoxCollider
				BoxCollider bxCollider = go.AddComponent<BoxCollider>();
				
				bxCollider.size = new Vector3(0.04688099f,0.04368737f,0.2397714f);
						
				// The copy is registered with ShellAmountManager, the same manager whose distance
				// check gated its creation.
				go.AddComponent<RemoverMyObject>();
				ShellAmountManager.Add( go );
			}
			safeObject.SetActiveRecursively( false );
		}
	}
	
	public override bool Fire(){
		PlayFireSound();
		
		// Without a target the sound still plays but no grenade is spawned.
		if( target != null )
			addITweenGrenadeObject( this.gameObject, outGrenadeObject, target );
		
		return true;
	}
	
	public override bool Fire(int _damage, Vector3 _pos, bool is_rocket, int _boss_damage){
		// Passes a null collider object, so throwGenerateStuff sets no hit collider on the
		// remover.
		Fire(_damage,_pos, is_rocket, (GameObject)null, _boss_damage );
		
		return true;
	}
	
	public override bool Fire(int _damage, Vector3 _pos, bool is_rocket, GameObject go_collider, int _boss_damage){
		PlayFireSound();
		
		// get monster damage
		damage = 15;
		
		// damage is fixed at 15 just above; enemy and boss damage come from the caller and
		// throwGenerateStuff passes them on unchanged.
		damageEnemy = _damage;
		damageBoss = _boss_damage;
				
		throwGenerateStuff( this.gameObject, outGrenadeObject, _pos, is_rocket, go_collider );
		
		return true;
	}
	
	public override void Reload(){
		PlayReloadSound();
	}
	
	public override void Load(){
		PlayLoadSound();
	}
	
	/// <summary>
	/// With muzzle dummies, the base OutDown runs and the weapon destroys itself; without them, an
	/// active weapon first leaves a grenade in its place.
	/// </summary>
	public override void OutDown(){
		//////////////////////////////////////////
		// grenade dummy out
		
		if( dummyGunFireTotal > 0 ){
			base.OutDown();
			destroySelf();
		}else{
			if( gameObject.activeSelf ){
				GameObject insty=null;
				Grenade_Remover grd_remover=null;
				
				insty = Instantiate( outGrenadeObject, transform.position, transform.rotation) as GameObject;
				
				// Parenting, zeroing the local position and then detaching puts the copy at the
				// weapon and keeps it alive when Destroy(gameObject) below removes the weapon.
				insty.transform.parent = transform;								
				insty.transform.rotation = transform.rotation;
				insty.transform.localPosition = Vector3.zero;
				insty.transform.parent = null;
			
				// Once safeObject has been dropped, the first child of the same name is detached
				// and destroyed, so the dropped part is not shown a second time.
				if( safeObject && safeObject.activeSelf == false ){
					int idz=0;
					Transform[] allChildren = insty.GetComponentsInChildren<Transform>();
					for( int ix=allChildren.Length; idz < ix; idz++) {
						if( allChildren[idz].name == safeObject.name ){
							allChildren[idz].parent =null;
							DestroyObject(allChildren[idz].gameObject);
							break;
						}
					}
				}
				
				grd_remover = (Grenade_Remover)insty.GetComponentInChildren(typeof(Grenade_Remover));
				if (grd_remover != null ){
					grd_remover.SetbombDamage(damage);
					// Enemy damage is passed as twice damageEnemy; for example, 20 becomes 40.
					grd_remover.SetbombEnemyDamage(damageEnemy+damageEnemy );
				}
			}
			
			Destroy(gameObject);
		}
	}
	
	public override void gunFireParticle(){
		
		// The flash is created only while none exists, so later shots reuse it; a missing
		// goGunFire only logs in debug builds.
		if( dynamicGunFire == null ){
			if( goGunFire && dummyGunFire && dummyGunFireUseIdx == -1)
				dynamicGunFire = Instantiate(goGunFire, dummyGunFire.position, dummyGunFire.rotation) as GameObject;
			else if( goGunFire ){
				// Out-of-range indices and missing dummies create no flash, and then none plays.
				if( dummyGunFireUseIdx > -1 && dummyGunFireUseIdx < dummyGunFireOther.Length && dummyGunFireOther[dummyGunFireUseIdx] )
					dynamicGunFire = Instantiate(goGunFire, dummyGunFireOther[dummyGunFireUseIdx].position, dummyGunFireOther[dummyGunFireUseIdx].rotation) as GameObject;
			}else{
				if( Debug.isDebugBuild ) Debug.LogError("goGunFire is Empty!");
			}
		}
		if( dynamicGunFire == null ) return;
		
		// The flash goes under the muzzle's parent when it has one, otherwise under the muzzle
		// itself, and sits at local zero.
		if( dummyGunFireUseIdx == -1 ){
			dynamicGunFire.transform.parent = (!dummyGunFire.parent)? dummyGunFire : dummyGunFire.parent;
			dynamicGunFire.transform.localPosition = Vector3.zero;
		}else{
			dynamicGunFire.transform.parent = (!dummyGunFireOther[dummyGunFireUseIdx].parent)? dummyGunFireOther[dummyGunFireUseIdx] : dummyGunFireOther[dummyGunFireUseIdx].parent;
			dynamicGunFire.transform.localPosition = Vector3.zero;
		}
		
		// Every particle system under the flash is restarted, so one prefab can hold several
		// effects.
		ParticleSystem[] childParticleSystems = dynamicGunFire.GetComponentsInChildren<ParticleSystem>();
		for(int i=0; i<childParticleSystems.Length; i++){
			if( childParticleSystems[i] != null ){
				childParticleSystems[i].Play();
			}
		}
	}
	
	/// <summary>
	/// safeObject is shown or hidden along with the weapon.
	/// </summary>
	public override void enabledObject( bool isenabled ){
		if( safeObject ) safeObject.SetActiveRecursively( isenabled );
		gameObject.SetActiveRecursively( isenabled );
	}
	
	// ---------------------------------------------------------------------
	// Grenade Methods...
	// ---------------------------------------------------------------------
	public override GameObject addITweenGrenadeObject(GameObject dynamic_obj, GameObject grenade_out_obj, Transform weapons_target) {
		// Returns the spawned grenade, or null if Instantiate gave none; the muzzle index advances
		// after every call.
		GameObject insty=null;
		
		if( goGunFire )
			gunFireParticle();
		
		if( dummyGunFireTotal > 0 ){
			Transform muzzle = dummyGunFire;
			// An index of -1, or one past the end of dummyGunFireOther, falls back to the main
			// dummy.
			if( dummyGunFireUseIdx > -1 && dummyGunFireUseIdx < dummyGunFireOther.Length ){
				muzzle = dummyGunFireOther[dummyGunFireUseIdx];
			}
			insty = Instantiate(grenade_out_obj, muzzle.position, muzzle.rotation ) as GameObject;
		}else{
			insty = Instantiate(grenade_out_obj, dynamic_obj.transform.position, dynamic_obj.transform.rotation) as GameObject;
		}
		
		if( insty != null ) {
			
			if( safeObject && safeObject.activeSelf == false ){
				int idz=0;
				Transform[] allChildren = insty.GetComponentsInChildren<Transform>();
				for( int ix=allChildren.Length; idz < ix; idz++) {
					if( allChildren[idz].name == safeObject.name ){
						allChildren[idz].parent =null;
						DestroyObject(allChildren[idz].gameObject);
						break;
					}
				}
			}
			
			insty.transform.LookAt(weapons_target);
	
			Bomb bomb = insty.GetComponent(typeof(Bomb)) as Bomb;
			if (bomb != null) {
			
				bomb.targetTF = weapons_target;
				bomb.IsTarget = true;
				
				// If the target's parent has a GameObjectMove, the Bomb's x offset becomes twice
				// its moveDistance; for example, 1.5 gives 3.
				if( weapons_target.parent ){
					Transform target_base = weapons_target.parent;
					GameObjectMove gom = target_base.GetComponent<GameObjectMove>();
					if( gom ){
						bomb.targetAddPos.x = gom.moveDistance + gom.moveDistance;
					}
				}					
			}
			
			Grenade_Remover grd_remover = insty.GetComponentInChildren(typeof(Grenade_Remover)) as Grenade_Remover;
			if (grd_remover != null ){
				grd_remover.SetRocket( true );
				grd_remover.SetUseITween( true );
				grd_remover.SetbombDamage(damage);
				// On this path both enemy and boss damage are twice damageEnemy; damageBoss is not
				// read.
				grd_remover.SetbombEnemyDamage(damageEnemy+damageEnemy );
				grd_remover.setBombBossDamage( damageEnemy+damageEnemy );
				
				// Shooters that are not the player get a fixed 4.0 blast radius.
				if( modelBodyScript != null && modelBodyScript.isPlayer == false )
					grd_remover.SetbombRadius( 4.0f );
				
				// Reads the target field rather than weapons_target; Fire passes target, so on
				// that path both are the same Transform.
				if( target.tag == "Player" ){
					grd_remover.SetOnlyHitPlayer( true );
				}else{
					grd_remover.SetOnlyHitPlayer( false );
				}
	
				// The Bomb's lobTime sets the remover's life; without a Bomb it keeps its own.
				if (bomb != null) grd_remover.setRemoveTime( bomb.lobTime );
			}
		}
		
		//////////////////////////////////////////
		// grenade dummy out
		if( dummyGunFireTotal == 0 )
			dynamic_obj.SetActiveRecursively(false);
		// Advances to the next muzzle; after the last index it wraps back to -1, the main dummy,
		// or to 0 when there is none.
		if( ( dummyGunFireUseIdx += 1 ) >= dummyGunFireOther.Length )
			dummyGunFireUseIdx = dummyGunFire ? -1 : 0;
		//////////////////////////////////////////
		
		return insty;
	}

	/// <summary>
	/// Rockets are spawned only at the main dummy and fly straight; other throws start at
	/// dynamic_obj and lob. Removing the Bomb leaves the Rigidbody velocity to steer the grenade.
	/// </summary>
	public override void throwGenerateStuff(GameObject dynamic_obj, GameObject grenade_out_obj, Vector3 target_pos, bool is_rocket, GameObject go_collider ) {
		GameObject insty=null;
		
		Vector3 create_pos = dynamic_obj.transform.position;
		
		if( is_rocket ){
			// A rocket without outGrenade or a main dummy spawns nothing, and the rest of the
			// method is skipped.
			if( grenade_out_obj && dummyGunFire){
				insty = (GameObject)Instantiate(grenade_out_obj, dummyGunFire.position, dummyGunFire.rotation);
			}
		}else{
			insty = (GameObject)Instantiate(grenade_out_obj, create_pos, dynamic_obj.transform.rotation);
		}
		
		if( insty != null ) {
			if( safeObject && safeObject.activeSelf == false ){
				int idz=0;
				Transform[] allChildren = insty.GetComponentsInChildren<Transform>();
				for( int ix=allChildren.Length; idz < ix; idz++) {
					if( allChildren[idz].name == safeObject.name ){
						allChildren[idz].parent =null;
						DestroyObject(allChildren[idz].gameObject);
						break;
					}
				}
			}
			
			// Every transform in the grenade is put on Ignore Raycast for rockets or PlayerWeapon
			// for throws.
			Transform[] t = insty.GetComponentsInChildren<Transform>();
			for(int i=0; i<t.Length;i++){
				if(is_rocket)
					t[i].gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
				else
					t[i].gameObject.layer = LayerMask.NameToLayer("PlayerWeapon");
			}
			
			insty.transform.LookAt( target_pos );
			
			Bomb bomb = insty.GetComponent(typeof(Bomb)) as Bomb;
			if (bomb != null) {
				Destroy( bomb );
			}
	
			Grenade_Remover grd_remover = insty.GetComponentInChildren(typeof(Grenade_Remover)) as Grenade_Remover;
			if (grd_remover != null ){
				grd_remover.SetRocket( false );
				grd_remover.SetUseITween( false );
				grd_remover.SetbombDamage(damage);
				grd_remover.SetbombEnemyDamage(damageEnemy);
				grd_remover.setBombBossDamage( damageBoss );
				grd_remover.SetOnlyHitPlayer( false );
				
				// The optional collider object is switched on and handed to the remover.
				if( go_collider != null ){
					go_collider.active = true;
					grd_remover.SetHitColliderObj( go_collider );
				}
				
				Rigidbody rbody = (Rigidbody) insty.GetComponentInChildren(typeof(Rigidbody));
				if( is_rocket ){
					grd_remover.SetRocket( is_rocket );
					
					// Straight rocket line from the muzzle with a slight 0.03 lift, at fixed ThrowSpeed.
					rbody.velocity = ( ( target_pos - insty.transform.position ).normalized + new Vector3( 0f, 0.03f,0f) ) * ThrowSpeed;
				}else{
					Vector3 throwDir = (target_pos-create_pos).normalized;
					float throwDistance = Vector3.Distance(target_pos, create_pos);
					
					// Example: a 13-unit throw gives pxval = Lerp(0.2, 1.25, 0.5) = 0.725 and
					// speed 20 × 0.725 = 14.5, and pyval = Lerp(-0.3, 0, 0.65) = -0.105, so the
					// direction gains 0.36 + 0.105 = 0.465 in y.
					float pxval = Mathf.Lerp( pXMin, pXMax, (throwDistance / pX) );
					float pyval = Mathf.Lerp( pYMin, pYMax, (throwDistance / pY) );
					float throwSpeed = ThrowSpeed*pxval;
					rbody.velocity = (throwDir + CorrectPos - new Vector3( 0.0f, pyval, 0.0f) ) * throwSpeed;
					
					// Adds spin, then hides the hand-held model.
					rbody.AddTorque(5f, 0f, 5f);
					dynamic_obj.SetActiveRecursively(false);
				}
			} else {
				if( Debug.isDebugBuild ) Debug.LogError(" *Grenade_Remover Script is Empty !");
			}
		}
	}

}
