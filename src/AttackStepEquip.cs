/*
 * Per-step equipment record: animator controller, right and left weapons, dummy-set index.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackStepEquip
{
	public RuntimeAnimatorController controller;

	public GameObject weaponR;

	public GameObject weaponL;

	public int useDummyIdx;
}
