using UnityEngine;

/// <summary>
/// One row of the gun shop's item detail: a stat with its bar (base, and the upgraded value over
/// it), a character skill (icon and text sprite), or a description sprite. A plus value of 0.1
/// means no upgrade.
/// </summary>
[System.Serializable]
public class GunShopProperty : MonoBehaviour
{
	public ShopPropertyType propertyType = ShopPropertyType.Attribute;
	public UISprite propertyName;
	public UILabel value;
	/// <summary>Denominator of the bar widths; GunShopMainInfo sets it before each row.</summary>
	public float value_Max = 200f;
	public UISprite progressbar_bg;
	public UISprite progressbar_plus;
	public UISprite progressbar_base;
	public UISprite skillIcon;

	public virtual void setAttributeValue (string spriteName, float baseValue, float plusValue)
	{
		propertyName.spriteName = spriteName;
		propertyName.MakePixelPerfect ();
		float shownValue = Mathf.Max (baseValue, plusValue);
		value.text = string.Empty + shownValue;
		progressbar_plus.width = (int)(progressbar_bg.width * Mathf.Max (Mathf.Min (value_Max, plusValue), 0.1f) / value_Max);
		progressbar_base.width = (int)(progressbar_bg.width * Mathf.Min (value_Max, baseValue) / value_Max);
	}

	public virtual void setSkillValue (string iconName, string infoName)
	{
		skillIcon.spriteName = iconName;
		propertyName.spriteName = infoName;
	}

	public virtual void setDescription (string descriptionName)
	{
		propertyName.spriteName = descriptionName;
	}
}
