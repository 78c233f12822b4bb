/*
 * Shows a display-only weapon model under this object and applies its four module levels to it.
 * setWeapon loads the prefab from Resources only when the weapon changes, removes its Rigidbody
 * and colliders, and parents it at the local origin. The upgrade methods build a level array with
 * one slot replaced, storing the change only when asked. upgradeWeapon then maps the array onto
 * ModelWeapon.moduleLv and reinitialises it.
 */
using UnityEngine;

[System.Serializable]
public class WeaponCtl : MonoBehaviour
{
	public string weaponName;
	public GameObject weaponObject;
	public ModelWeapon weaponScript;

	public int[] weaponLv;

	public WeaponCtl ()
	{
		// Four slots exist before setWeapon runs, so getWeaponLv can index weaponLv from the
		// start.
		weaponLv = new int[4];
	}

	public virtual void setWeapon (string _res_path_name, string _go_name, int[] _weapon_lv)
	{
		// The same name reuses the existing instance, and only the levels are reapplied.
		if (weaponObject == null || weaponName != _go_name) {
			if (weaponObject) {
				Destroy (weaponObject);
			}

			GameObject go = Resources.Load (_res_path_name + _go_name, typeof(GameObject)) as GameObject;

			weaponObject = Instantiate (go) as GameObject;
			
			weaponObject.name = _go_name;
			weaponName = _go_name;
			
			
			if (weaponObject.GetComponent<Rigidbody> ())
			{
				Destroy (weaponObject.GetComponent<Rigidbody> ());
			}
			
			var weaponBase = weaponObject.GetComponent<ModelWeaponBase> ();
			
			
			weaponBase.delAllCollider ();
			
			weaponScript = weaponObject.GetComponent<ModelWeapon> ();

			weaponObject.transform.parent = this.gameObject.transform;
			weaponObject.transform.localPosition = Vector3.zero;
			weaponObject.transform.localRotation = Quaternion.identity;
		}

		// Stores the caller's array itself, not a copy, so later writes from getWeaponLv also
		// change that array.
		weaponLv = _weapon_lv;
		upgradeWeapon (weaponObject, _weapon_lv);
	}

	public virtual int[] getWeaponLv (int _module_kind, int _weapon_lv, bool _is_upgrade)
	{
		// Returns a new array, so a preview call with _is_upgrade false leaves weaponLv unchanged.
		// A module kind of -1 matches no slot and yields a plain copy.
		var _get_weapon_lv = new int[4];
		for (var i=0; i<_get_weapon_lv.Length; i++) {
			if (i == _module_kind) {
				if (_is_upgrade) {
					weaponLv [i] = _weapon_lv;
				}
				_get_weapon_lv [i] = _weapon_lv;
			} else {
				_get_weapon_lv [i] = weaponLv [i];
			}
		}
		return _get_weapon_lv;
	}

	public virtual void upgradeWeaponScope (int _weapon_lv, bool _is_upgrade)
	{
		upgradeWeapon (weaponObject, getWeaponLv (0, _weapon_lv, _is_upgrade));
	}

	public virtual void upgradeWeaponMuffier (int _weapon_lv, bool _is_upgrade) {
		upgradeWeapon (weaponObject, getWeaponLv (1, _weapon_lv, _is_upgrade));
	}

	public virtual void upgradeWeaponGrenade (int _weapon_lv, bool _is_upgrade)
	{
		upgradeWeapon (weaponObject, getWeaponLv (2, _weapon_lv, _is_upgrade));
	}

	public virtual void upgradeWeaponMagazine (int _weapon_lv, bool _is_upgrade)
	{
		upgradeWeapon (weaponObject, getWeaponLv (3, _weapon_lv, _is_upgrade));
	}

	public virtual void upgradeWeaponEmpty (bool _is_upgrade)
	{
		upgradeWeapon (weaponObject, getWeaponLv (-1, 0, _is_upgrade));
	}

	public virtual void upgradeWeapon (GameObject _go, int[] _weapon_lv)
	{
		if (_go != null && weaponScript) {
			var module_lv_array = new int[4];
			for (var i=0; i<4; i++) {
				// Only level 2 turns a module on. Any other value, including 1, maps to 0.
				if (_weapon_lv [i] == 2) {
					module_lv_array [i] = 1;
				} else {
					module_lv_array [i] = 0;
				}
			}
			weaponScript.moduleLv = module_lv_array;
			weaponScript.init ();
		}
	}
}
