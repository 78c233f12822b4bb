/*
 * Holds surface-typed spawn points and spawns a particle at a random one. setDummyData, run from
 * the inspector context menu, builds hitPoint from child names. The particle objects are stored
 * per effect kind, and createHitPointParticle looks one up by the chosen point's kind.
 */
using UnityEngine;

[System.Serializable]
public class HitPoint {
	public Transform dummy;
	public EFFECTKIND effectKind;
}

[System.Serializable]
public class StageHitPoint:MonoBehaviour {
	/// <summary>
	/// Indexed by effect kind; kinds at or past Max have no slot.
	/// </summary>
	private GameObject[] hitParticleObj = new GameObject[(int)EFFECTKIND.Max];
	
	public HitPoint[] hitPoint;
	public EFFECTKIND moveEffectKind;

	[ContextMenu("setDummyData")]
	public virtual void setDummyData () {
		
		int ii = 0;
		int idx = 0;
		int cnt = 0;
		
		// Includes this object's own transform. The first pass counts matches so the array is
		// sized before the second pass fills it.
		Transform[] tfArr = GetComponentsInChildren<Transform>();
		Transform tf = null;
		string[] splitArr = null;
		
		for ( ii = 0; ii < tfArr.Length; ii++ ){
			tf = tfArr[ii];
			splitArr = tf.name.Split("_"[0]);
			if ( splitArr.Length > 1 && splitArr[0] == "Dummy" )
				cnt++;
		}
		
		hitPoint = new HitPoint[cnt];
		
		for ( ii = 0; ii < tfArr.Length; ii++ ){
			tf = tfArr[ii];
			splitArr = tf.name.Split("_"[0]);
			if ( splitArr.Length > 1 && splitArr[0] == "Dummy" ) {
				
				hitPoint[idx] = new HitPoint();
				hitPoint[idx].dummy = tf;
				
				// For example, "Dummy_Metal_01" gets Metal, "Dummy_01" gets moveEffectKind, and an
				// unlisted middle word keeps the enum's default value.
				if ( splitArr.Length > 2 ){
					if ( splitArr[1] == "Concrete" )	hitPoint[idx].effectKind = EFFECTKIND.Concrete;
					if ( splitArr[1] == "Metal" )		hitPoint[idx].effectKind = EFFECTKIND.Metal;
					if ( splitArr[1] == "Wood" )		hitPoint[idx].effectKind = EFFECTKIND.Wood;
					if ( splitArr[1] == "Blood" )		hitPoint[idx].effectKind = EFFECTKIND.Blood;
					if ( splitArr[1] == "Snow" )		hitPoint[idx].effectKind = EFFECTKIND.Snow;
				}else{
					hitPoint[idx].effectKind = moveEffectKind;
				}
				idx++;
			}
		}
	}
	public virtual EFFECTKIND getHitPointEffectKind ( int _idx ) {
		// Max serves as the out-of-range result.
		return _idx < hitPoint.Length ? hitPoint[_idx].effectKind:EFFECTKIND.Max;
	}
	public virtual void setAllHitPointEffectKind ( GameObject _particle_obj ) {
		if ( hitPoint.Length == 0 ) 	return;
		
		// Every hit point's kind receives the particle; kinds past the slots are skipped.
		for ( int ii = 0; ii < hitPoint.Length; ii++ )
			if ( (int)hitPoint[ii].effectKind < hitParticleObj.Length ) hitParticleObj[(int)hitPoint[ii].effectKind] = _particle_obj;
	}
	
	/// <summary>
	/// Copies by position, so the array must be ordered by effect kind and be no longer than Max.
	/// </summary>
	public virtual void setHitPointParticleObjs ( GameObject[] _particle_obj ){
		for ( int ii = 0 ; ii < _particle_obj.Length; ii++ )
			hitParticleObj[ii] = _particle_obj[ii];
	}

	
	public virtual void createHitPointParticle () {
		
		if ( hitPoint.Length == 0 ) 	return;
		// Integer Range excludes the upper bound, so any index in the array can be picked.
		int index = UnityEngine.Random.Range(0, hitPoint.Length);
		Transform tf = hitPoint[index].dummy;
		
		if ( (int)hitPoint[index].effectKind < hitParticleObj.Length )
		EffectAmountManager.addObject ( (int)hitPoint[index].effectKind, hitParticleObj[(int)hitPoint[index].effectKind], tf.position, tf.rotation );
		
	}
}
