/*
 * Steers an aim control with the mouse and fires on button input. Fire1, throttled by timeToFire,
 * either damages tagged clone objects from the bottom-left corner or raycasts through the deviated
 * aim point, then adds spread. Fire2 throws a weapon along a ray. Each frame ends by feeding
 * deviation into the aim offset.
 */
using UnityEngine;

[System.Serializable] public class TestAimCtl : MonoBehaviour
{
	
	public AimControl aimCtrScript;
	public AccuracyControl accuracyCtrScript ;
	public WeaponsManager weaponMgrScript ;
    public LayerMask layerMask ;  
	public float timeToFire = 0.05f ;
	public float timeCnt;		

	virtual public void Awake()
	{
		if(aimCtrScript == null) if (Debug.isDebugBuild)Debug.Log("aimCtrScript is Empty!");
		if(accuracyCtrScript == null) if (Debug.isDebugBuild)Debug.Log("accuracyCtrScript is Empty!");
		if(weaponMgrScript == null) if (Debug.isDebugBuild)Debug.Log("weaponMgrScript is Empty!");
	
	}
	
	virtual public void Start()
	{
		accuracyCtrScript.SetAimData(true,0,0f,100,0,2f,120,0.1f);
	}	



	virtual public void Update ()
	{
		aimCtrScript.setPosition(Input.mousePosition);
		// The timer keeps counting while idle, so the first shot after a pause fires at once; 0.05
		// s allows about 20 shots per second.
		timeCnt += Time.deltaTime;
		
		if(Input.GetButton ("Fire1")){ 
			if(timeCnt > timeToFire){ 
				timeCnt = 0 ;
				
				// A 50x50 pixel region at the bottom-left screen origin acts as a kill button
				// instead of a shot.
				if(new Rect(0,0,50,50).Contains(Input.mousePosition)){
					GameObject[] bloodObjects = GameObject.FindGameObjectsWithTag ("Tag_Blood");
					for(int i=0; i<bloodObjects.Length;++i)
					{
						GameObject owner = bloodObjects[i];
						// Layer and name are checked on the parent when present, but ModelHP is
						// read from the tagged object itself.
						if(bloodObjects[i].transform.parent != null) owner = bloodObjects[i].transform.parent.gameObject ;
						if(owner.layer != LayerMask.NameToLayer ("DeadObject") && owner.name.Contains("Clone"))
						{
							ModelHP hp = bloodObjects[i].GetComponent (typeof(ModelHP))	as ModelHP;	
							hp.applyDamage(1000,false,HurtKind.Gun);
						}
						 
					}
					 
				}else{
					if(accuracyCtrScript) accuracyCtrScript.GetAimDeviationPos();
					
					if(weaponMgrScript){				
						Vector3 _aimpos = new Vector3(aimCtrScript.aimPos.x,aimCtrScript.aimPos.y,0);
						
						if(accuracyCtrScript){
							_aimpos.x += accuracyCtrScript.deviationAimPos.x ;
							_aimpos.y += accuracyCtrScript.deviationAimPos.y ;
						}
						
						
											
						Ray ray = Camera.main.ScreenPointToRay(_aimpos); 
						// Every hit within 100 units on layerMask is passed on, so one shot
						// reaches all objects along the ray.
						RaycastHit[] hits = Physics.RaycastAll (ray , 100 , layerMask);						
						
						for(int i=0; i<hits.Length;++i)
						{
							weaponMgrScript.HitGameObject ( hits[i]
																	   , 1000 
																	   , 2000.0f 
																	   , 2000.0f
																	   , 50.0f
																	   , 1.0f
																	   , 2.0f
																	   , 300.0f
																	   , 1000.0f ) ;
						}

					}

					aimCtrScript.setAimStability(aimCtrScript.stabilityRange);			
					
				}
				
			}
		
		}else if(Input.GetButton ("Fire2")){ //右クリック	
			
			
			// Not throttled by timeToFire: a throw runs on each frame Fire2 is held.
			Vector3 _aimpos = (Vector3)aimCtrScript.aimPos;

			if(accuracyCtrScript){
				_aimpos.x += accuracyCtrScript.deviationAimPos.x ;
				_aimpos.y += accuracyCtrScript.deviationAimPos.y ;
			}			
			Debug.Log( " Camera.main : " + Camera.main );
			Debug.Log( " _aimpos : " + _aimpos );
			
			Ray ray = Camera.main.ScreenPointToRay(_aimpos);
		
			weaponMgrScript.ThrowWeapson(ray.GetPoint(60), 100000 ,ray.GetPoint(0.5f),false);
		
		}
 	
 		if(accuracyCtrScript) aimCtrScript.setOffsetPos(accuracyCtrScript.deviationAimPos);
 	
	}
}
