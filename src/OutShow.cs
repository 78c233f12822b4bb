/*
 * When this component is destroyed, it calls startAI on outObj's ModelHP, if outObj, ModelHP and
 * startAI are all set.
 */
using UnityEngine;

[System.Serializable]
public class OutShow:MonoBehaviour {
	
	public GameObject outObj = null;
	public virtual void OnDestroy () {
		if(outObj){
			ModelHP mHp = outObj.GetComponent(typeof(ModelHP)) as ModelHP;
			if ( mHp != null ){
   				if ( mHp.startAI != null)	mHp.startAI();
			}
		}
	}
}
