// Stand-in for the maker's own utility library (Paladin.Util and its Util), which this project cannot have: the
// back key, a shuffle, the screen's scale to the 960x640 layout and the camera's field of view.
using UnityEngine;

namespace Paladin.Util
{
	public static class Utility
	{
		/// <summary>True on the frame Android's back key (Escape) is pressed.</summary>
		public static bool onBack_check()
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}

		/// <summary>The back key asking to leave a level: the same key press.</summary>
		public static bool onExit_check()
		{
			return onBack_check();
		}

		/// <summary>The same values in a random order.</summary>
		public static int[] Shuffle(int[] values)
		{
			int[] shuffled = (int[])values.Clone();
			for (int i = shuffled.Length - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				int temp = shuffled[i];
				shuffled[i] = shuffled[j];
				shuffled[j] = temp;
			}
			return shuffled;
		}
	}

	/// <summary>Scale factors between the screen and the 960x640 layout the screens are made for.</summary>
	public static class ScreenParameter
	{
		public const float DesignWidth = 960f;
		public const float DesignHeight = 640f;
		public static int scaleMode = 0;

		public static void updateScale(int mode)
		{
			scaleMode = mode;
		}

		public static float getRealScaleY()
		{
			return Screen.height / DesignHeight;
		}

		public static float getReverseScaleX()
		{
			return DesignWidth / Screen.width;
		}

		public static float getReverseScaleY()
		{
			return DesignHeight / Screen.height;
		}
	}
}

public static class Util
{
	/// <summary>The main camera's horizontal field of view in degrees, for the screen's shape.</summary>
	public static float getHFOV()
	{
		Camera camera = Camera.main;
		float vertical = (camera ? camera.fieldOfView : 60f) * Mathf.Deg2Rad;
		return 2f * Mathf.Atan2(Mathf.Sin(vertical / 2f) * Screen.width, Mathf.Cos(vertical / 2f) * Screen.height) * Mathf.Rad2Deg;
	}
}
