/*
 * A debug overlay that draws a column of buttons and forwards weapon commands to an assigned
 * ModelBodyAnimator: add bullet, set target, fire left, fire right, or fire both. The set-target
 * button passes in the Transform target.
 */
using UnityEngine;

[System.Serializable]
public class GUITest : MonoBehaviour
{
	public ModelBodyAnimator bodyScript;
	public Transform target;
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	void OnGUI()
	{
		float x = 5;
		float y = 20;

        // Buttons are 80x30 when either screen side is under 960 pixels, else 160x60; each row
        // sits height plus 5 below the last.
        float width = Screen.width < 960 || Screen.height < 960 ? 80 : 160;
        float height = Screen.width < 960 || Screen.height < 960 ? 30 : 60;
		
		if (GUI.Button(new Rect(x, y, width, height), "Weapon Add Bullet"))
			bodyScript.weaponAddBullet();
		y += height + 5;

		if (GUI.Button(new Rect(x, y, width, height), "Weapon Set Target"))
			bodyScript.weaponSetTarget(target);
		y += height + 5;

		if (GUI.Button(new Rect(x, y, width, height), "Weapon Fire L"))
			bodyScript.weaponFireL();
		y += height + 5;

		if (GUI.Button(new Rect(x, y, width, height), "Weapon Fire R"))
			bodyScript.weaponFireR();
		y += height + 5;
		
		if (GUI.Button(new Rect(x, y, width, height), "Weapon Fire All"))
			bodyScript.weaponFire();
		y += height + 5;
	}
}
