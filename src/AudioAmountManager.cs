using UnityEngine;

/// <summary>
/// Keeps sounds within bounds: one enemy death sound every enemyDeadSoundTime seconds, and the
/// background music stopped before a level loads.
/// </summary>
public class AudioAmountManager {
	public static float enemyDeadSoundTime=0.3f;
	static float enemyDeadSoundPlayedAt=-1;

	public static bool canPlayEnemyDeadSound()
	{
		return enemyDeadSoundPlayedAt<0 || Time.time<enemyDeadSoundPlayedAt || Time.time-enemyDeadSoundPlayedAt>=enemyDeadSoundTime;
	}

	public static void setUsePlayEnemyDeadSound()
	{
		enemyDeadSoundPlayedAt=Time.time;
	}

	public static void StopMusic()
	{
		foreach(MusicObject music in Object.FindObjectsOfType(typeof(MusicObject)))
			music.StopMusic();
	}
}
