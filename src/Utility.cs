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
	}
}
