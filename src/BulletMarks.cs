using UnityEngine;

/// <summary>
/// A bullet hole left on a surface: it takes the mark of the surface kind, sticks to the object
/// hit and goes after lifeTime seconds.
/// </summary>
[System.Serializable]
public class BulletMarks : MonoBehaviour {
	public float lifeTime=5;

	public virtual void GenerateDecal(HitType hitType,GameObject hitObject)
	{
		name="BulletMark_"+hitType;
		if(hitObject) transform.parent=hitObject.transform;
		Destroy(gameObject,lifeTime);
	}
}
