/*
 * Animates an effect object's scale and tint: setOnOffEffect(true) grows it toward scaleMax, false
 * shrinks it to scaleMin and then deactivates it, and while idle it steps the main texture offset
 * to cycle frames.
 */
using UnityEngine;

[System.Serializable]
public class OnOffEffect : MonoBehaviour {
	
	int openState = 0;
	
	Material material;
	
	public Transform myTransform;
	
	public float scaleMax = 1.0f;
	public float scaleMin;
	public float scaleCnt;
	public float scaleSpeed = 5.0f;
	
	public int picMax = 4;
	public float picDistance = 0.25f;
	public int picCnt;
	public float picCntTime;
	float picCntTimeMax = 0.2f;
	
	public Color currentColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
	public Color downColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
	public Color upColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public string colorName = "_TintColor";
	
	// Use this for initialization
	public void Start () {
		if(myTransform == null) myTransform = transform;
		// sharedMaterial is edited directly, so tint and offset changes show on every renderer
		// using that material.
		material = myTransform.GetComponent<Renderer>().sharedMaterial;
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(openState == 1){
			
			scaleCnt += Time.deltaTime*scaleSpeed;
			
			if(scaleCnt>=scaleMax){
				scaleCnt = scaleMax;
				openState = 0;
			}
			
			// scaleCnt doubles as the lerp factor, clamped to 0..1, so with scaleMax 1 the tint
			// reaches upColor exactly at full size.
			currentColor = Color.Lerp( downColor, upColor, scaleCnt );
			
			material.SetColor( colorName, currentColor );
			
			myTransform.localScale = new Vector3( scaleCnt, scaleCnt, scaleCnt );
			
		}else if(openState == -1){
			
			scaleCnt -= Time.deltaTime*scaleSpeed;
			
			if(scaleCnt<=scaleMin){
				scaleCnt = scaleMin;
				openState = 0;
				gameObject.SetActive(false);
			}
			
			currentColor = Color.Lerp( downColor, upColor, scaleCnt );
			
			material.SetColor( colorName, currentColor );
			
			myTransform.localScale = new Vector3( scaleCnt, scaleCnt, scaleCnt );
			
		}else if(material){
			
			if(openState == 0){
				
				picCntTime += Time.deltaTime;
				
				// Every 0.2 seconds the frame index advances and wraps at picMax; with the
				// defaults the vertical offset cycles through 0, 0.25, 0.5 and 0.75.
				if( picCntTime > picCntTimeMax ){
					picCntTime = 0;
					if( ++picCnt >= picMax ) picCnt = 0;
				}
				
				material.SetTextureOffset("_MainTex", new Vector2( 0, picCnt*picDistance ));
				
			}
			
		}
		
	}
	
	public void setOnOffEffect( bool _y_n ){
		if(_y_n) openState = 1;
		else openState = -1;
	}
	
}
