using UnityEngine;

/// <summary>
/// One clip of ModelAnimation's table: how it plays (wrap, blend, layer, weight), the clip it keeps
/// in step with, and the bones it is mixed on.
/// </summary>
[System.Serializable]
public class MyAnimation {
	public string clipName;
	public WrapMode wrapMode;
	public AnimationBlendMode blendMode;
	public int layer;
	public float weight;
	public string syncName;
	public bool addMixing;
	public int[] tfsIndex;
	public float fadeTime;

	public MyAnimation(string _clipName,WrapMode _wrapMode,AnimationBlendMode _blendMode,int _layer,float _weight,string _syncName,bool _addMixing,int[] _tfsIndex,float _fadeTime)
	{
		clipName=_clipName;
		wrapMode=_wrapMode;
		blendMode=_blendMode;
		layer=_layer;
		weight=_weight;
		syncName=_syncName;
		addMixing=_addMixing;
		tfsIndex=_tfsIndex;
		fadeTime=_fadeTime;
	}
}
