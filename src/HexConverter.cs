using UnityEngine;

/// <summary>Colours as the six hex digits of NGUI's [rrggbb] text markup.</summary>
[System.Serializable]
public class HexConverter : MonoBehaviour
{
	public static string RGBToHex(Color color)
	{
		return ((int)Mathf.Round(Mathf.Clamp01(color.r) * 255)).ToString("X2")
			+ ((int)Mathf.Round(Mathf.Clamp01(color.g) * 255)).ToString("X2")
			+ ((int)Mathf.Round(Mathf.Clamp01(color.b) * 255)).ToString("X2");
	}
}
