/*
 * Scrolls the renderer's main texture in steps every offsetTime seconds. It changes the shared
 * material when isUseShareMaterial is set and this renderer's own material otherwise.
 */
using UnityEngine;

[System.Serializable]
public class TextureOffset:MonoBehaviour { 
	
	float baseX;
	float baseY;

	public float offsetX = 0;
	public float offsetY = 0;
	public float offsetTime = 0.2f;
	float offsetTimeCnt;
	
	public bool isUseShareMaterial = false;

	public virtual void Start()
	{
		offsetTimeCnt = 0;
	}
	
	public virtual void Update()
	{
		offsetTimeCnt += Time.deltaTime;
		if( offsetTimeCnt > offsetTime){
			offsetTimeCnt = 0;
			
			
			offsetTexture();
		}
	}
	
	/// <summary>
	/// The applied offset is one step ahead of the base; for example, offsetX 0.25 gives 0.5, 0.75,
	/// 1.0, then 0.25.
	/// </summary>
	public virtual void offsetTexture() {
		
		baseX += offsetX;
		if( baseX >= 1)	baseX = 0;
		
		baseY += offsetY;
		if(baseY >= 1)	baseY = 0;
		
		if(isUseShareMaterial){
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new Vector2(baseX + offsetX, baseY + offsetY) );
		}else{
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(baseX + offsetX, baseY + offsetY) );
		}
	}
}
