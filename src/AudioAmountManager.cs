using UnityEngine;

/// <summary>
/// Keeps the scene's sounds in hand: one enemy death sound every enemyDeadSoundTime seconds, and
/// StopMusic silences the background music before a level loads.
/// </summary>
[System.Serializable]
public class AudioAmountManager : MonoBehaviour {
	public static float enemyDeadSoundTime=0.3f;
	static float enemyDeadSoundPlayedAt=-1;

	/// <summary>
	/// The music is every looping AudioSource that plays; sound effects play once.
	/// </summary>
	public static void StopMusic(){
		foreach(AudioSource source in FindObjectsOfType(typeof(AudioSource)))
			if(source.loop) source.Stop();
	}

	public static bool canPlayEnemyDeadSound()
	{
		return enemyDeadSoundPlayedAt<0 || Time.time<enemyDeadSoundPlayedAt || Time.time-enemyDeadSoundPlayedAt>=enemyDeadSoundTime;
	}

	public static void setUsePlayEnemyDeadSound()
	{
		enemyDeadSoundPlayedAt=Time.time;
	}
}
