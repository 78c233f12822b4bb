/*
 * Holds a name string plus a position and rotation vector, all set through its one constructor.
 */
using UnityEngine;

[System.Serializable]
public class HitPointData{
	// 2014-04-22 調整讓monster command做拍特效位置更方便的用途
	public string bipName;
	public Vector3 pos;
	public Vector3 rotation;
	public HitPointData(string _name, Vector3 _pos, Vector3 _rot){
		bipName = _name;
		pos = _pos;
		rotation = _rot;
	}
}
