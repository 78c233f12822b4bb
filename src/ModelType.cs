/*
 * Serializable containers for inspector-assigned model data: a transform and object pair, arrays
 * of pairs with body, head and equipment materials, and a hand weapon holding a hidden object
 * beside its model.
 */
using UnityEngine;

[System.Serializable]
public class MyModel {
	public Transform dummy = null;
	public GameObject go = null;
}

[System.Serializable]
public class MyModels {
	public MyModel[] obj = new MyModel[1];
	public GameObject bodyRender;
	public Material[] bodyMaterials = new Material[1];
	public Material[] headMaterials = new Material[1];
	public Material[] equipMaterials = new Material[1];
}

[System.Serializable]
public class MyHandWeapon {
	
	[HideInInspector]
	public GameObject dynamicWeaponObj;
	public MyModel weaponObj = new MyModel();
	
}
