/*
 * One display row of the upgrade panel: as an Attribute row it shows a stat, the gain from the
 * next level and three stacked bars scaled against value_Max, and as a Text row only a sprite.
 * UpgradeInfo sets value_Max before calling setProperty, which picks the mode from propertyType.
 */
using System;
using UnityEngine;
#pragma warning disable 109

[Serializable]
public class UpgradeProperty : MonoBehaviour
{
	public UpgradePropertyType propertyType = UpgradePropertyType.Attribute;
	public UISprite propertyName;
	public UILabel value;
	public float value_Max = 200f;
	public UISprite progressbar_bg;
	public UISprite progressbar_plus2;
	public UISprite progressbar_plus;
	public UISprite progressbar_base;
	public float progressbar_plus2_value = 190f;
	public float progressbar_plus_value = 180f;
	public float progressbar_base_value = 150f;
	public string spriteName = "property_damage";

	public virtual void Start()
	{
	}

	/// <summary>
	/// Dispatches on propertyType; a row of any other type is left unchanged.
	/// </summary>
	public virtual void setProperty(string spriteName, float baseValue, float plusValue, float plus2Value)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("setProperty= " + spriteName);
		}
		if (propertyType == UpgradePropertyType.Attribute)
		{
			setAttributeValue(spriteName, baseValue, plusValue, plus2Value);
		}
		if (propertyType == UpgradePropertyType.Text)
		{
			setDescription(spriteName);
		}
	}

	public virtual void setAttributeValue(string spriteName, float baseValue, float plusValue, float plus2Value)
	{
		// A null or empty sprite name hides the whole row.
		if (spriteName != null && spriteName != string.Empty)
		{
			NGUITools.SetActive(gameObject, true);
			propertyName.spriteName = spriteName;
			propertyName.MakePixelPerfect();
			// Shows the larger of base and current; a higher next value appends the gain in NGUI
			// green colour tags, e.g. base 40, current 50, next 60 shows 50 then +10.
			float shownValue = Mathf.Max(baseValue, plusValue);
			value.text = string.Empty + shownValue + ((!(plus2Value <= shownValue)) ? "[00EF5A] +" + (plus2Value - shownValue) + "[-]" : string.Empty);
			// Next and current bars are clamped to 0.1..value_Max while base is only capped;
			// widths scale the background, e.g. width 200, max 100, next 60 gives 120.
			progressbar_plus2_value = Mathf.Min(value_Max, plus2Value);
			progressbar_plus2_value = Mathf.Max(progressbar_plus2_value, 0.1f);
			progressbar_plus2.width = (int)(progressbar_bg.width * progressbar_plus2_value / value_Max);
			progressbar_plus_value = Mathf.Min(value_Max, plusValue);
			progressbar_plus_value = Mathf.Max(progressbar_plus_value, 0.1f);
			progressbar_plus.width = (int)(progressbar_bg.width * progressbar_plus_value / value_Max);
			progressbar_base_value = Mathf.Min(value_Max, baseValue);
			progressbar_base.width = (int)(progressbar_bg.width * progressbar_base_value / value_Max);
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	/// <summary>
	/// Shows the row with the given sprite; unlike setAttributeValue it does not call
	/// MakePixelPerfect.
	/// </summary>
	public virtual void setDescription(string descriptionName)
	{
		if (descriptionName != null && descriptionName != string.Empty)
		{
			NGUITools.SetActive(gameObject, true);
			propertyName.spriteName = descriptionName;
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	public virtual void Main()
	{
	}
}
