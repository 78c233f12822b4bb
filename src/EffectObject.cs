/*
 * Holds the priority and breakable flag that EffectAmountManager reads when choosing a pooled
 * effect to reuse; once marked playing, it removes itself when none of its child particle systems
 * is still playing, leaving the object freely reusable.
 */
using UnityEngine;

[System.Serializable]
public class EffectObject : MonoBehaviour {
	
	public bool isPlaying;
	public int priority = 128;
	public bool isBreak;
	public ParticleSystem[] myParticleSystem;
	
	// Update is called once per frame
	public void Update () {
		
		int i = 0;
		int cnt = 0;
		int pCount = myParticleSystem.Length;
		
		if(isPlaying){
			for(i=0;i<pCount;i++){
				if(myParticleSystem[i].isPlaying){
					break;
				}else{
					cnt++;
				}
			}
			
			if(cnt == pCount) Destroy(this);
		}
		
	}
	
	public void Awake () {
		myParticleSystem = GetComponentsInChildren<ParticleSystem>();
	}
	
	public void setEffectData( int _priority, bool _is_break ){
		isPlaying = true;
		priority = _priority;
		isBreak = _is_break;
	}
	
	public void eoInit(){
		isPlaying = false;
		priority = 128;
		isBreak = false;
	}
	
}
