using UnityEngine;

/// <summary>
/// The level's background music: the stage tracks and the boss track, on one AudioSource.
/// </summary>
[System.Serializable]
public class MusicObject : MonoBehaviour {
	public AudioSource audioSource;
	public AudioClip[] musicClips;
	public AudioClip bossMusicClip;

	public virtual void Awake()
	{
		if(audioSource==null) audioSource=GetComponent<AudioSource>();
	}

	/// <summary>The music plays at the options' music volume, as the sounds at theirs (ConstInstance.PlaySound).</summary>
	public virtual void Update()
	{
		if(audioSource) audioSource.volume=ConstInstance.GameSettings[(int)GameSetting.MusicVolume]/10f;
	}

	public virtual void PlayMusic(int idx,bool isLoop)
	{
		if(musicClips!=null && idx<musicClips.Length) playClip(musicClips[idx],isLoop);
	}

	public virtual void PlayBossMusic(bool isLoop)
	{
		playClip(bossMusicClip,isLoop);
	}

	public virtual void playClip(AudioClip clip,bool isLoop)
	{
		if(audioSource==null) return;
		audioSource.clip=clip;
		audioSource.loop=isLoop;
		audioSource.Play();
	}
}
