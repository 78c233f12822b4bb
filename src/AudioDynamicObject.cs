using UnityEngine;

/// <summary>
/// Plays one of its clips on demand, on its own AudioSource or on one the caller gives (a model's
/// death cry on the model's voice).
/// </summary>
[System.Serializable]
public class AudioDynamicObject : MonoBehaviour
{
	public AudioClip[] clips = new AudioClip[0];

	public virtual void PlaySound()
	{
		PlaySound(GetComponent<AudioSource>());
	}

	public virtual void PlaySound(AudioSource source)
	{
		if (source == null) return;
		if (clips.Length > 0) source.clip = clips[Random.Range(0, clips.Length)];
		source.Play();
	}
}
