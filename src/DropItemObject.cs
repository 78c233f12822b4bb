using UnityEngine;

/// <summary>
/// A drop item ("Prefab/items/item_*", on the Item layer): shot by the player, it goes to
/// GameControl.hitItem with its kind, its money and its values (value1: the seconds of the mode it
/// starts, or the HP it heals). It is gone after lifeTime seconds if nobody shoots it.
/// </summary>
[System.Serializable]
public class DropItemObject : MonoBehaviour
{
	public DropItem itemType;
	public int money;
	public bool isUse = true;
	public int value1 = 10;
	public int value2;
	public float lifeTime = 10f;

	public virtual void Start()
	{
		if (lifeTime > 0) Destroy(gameObject, lifeTime);
	}

	public virtual void hitItem()
	{
		GameControlBase gameControl = ConstInstance.gameControl;
		if (gameControl) gameControl.hitItem(itemType, gameObject, money, isUse, value1, value2);
	}
}
