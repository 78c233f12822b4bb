using UnityEngine;

/// <summary>
/// Plays a random one of its clips when it starts or is enabled again, unless it is turned off
/// (a pooled effect's sound, muted when too many play in one frame).
/// </summary>
[System.Serializable]
public class AudioDynamicObjectOnStart : MonoBehaviour
{
	public AudioClip[] clips = new AudioClip[0];
	private bool isTurnOff;

	public virtual void OnEnable()
	{
		PlaySoundRand();
	}

	public virtual void SetTurnOff(bool _turnOff)
	{
		isTurnOff = _turnOff;
	}

	public virtual void PlaySoundRand()
	{
		if (isTurnOff) return;
		AudioSource source = GetComponent<AudioSource>();
		if (source == null) return;
		if (clips.Length > 0) source.clip = clips[Random.Range(0, clips.Length)];
		source.Play();
	}
}
