using UnityEngine;

/// <summary>
/// Keeps the scene's sounds in hand. StopMusic silences the background music before a level loads.
/// </summary>
[System.Serializable]
public class AudioAmountManager : MonoBehaviour {
	
	/// <summary>
	/// The music is every looping AudioSource that plays; sound effects play once.
	/// </summary>
	public static void StopMusic(){
		foreach(AudioSource source in FindObjectsOfType(typeof(AudioSource)))
			if(source.loop) source.Stop();
	}
}
