using UnityEngine;

/// <summary>
/// Holds the floating NGUI pop-ups of a level (score and money numbers); clearAll removes those
/// still shown when the level ends.
/// </summary>
[System.Serializable]
public class AnimatedNGUIObject : MonoBehaviour {
	UnityScript.Lang.Array objects=new UnityScript.Lang.Array();

	public virtual void Add(GameObject go)
	{
		objects.Add(go);
	}

	public virtual void clearAll()
	{
		foreach(object o in objects)
			if(o as GameObject) Destroy(o as GameObject);
		objects.Clear();
	}
}
