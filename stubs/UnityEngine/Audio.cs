// Stand-in for UnityEngine's AudioSource and AudioClip: they keep what is playing and for how long and
// sound nothing. A clip with no art lasts one second.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying => loop ? startedAt > float.NegativeInfinity : Time.time - startedAt < (clip ? clip.length : 1f);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NegativeInfinity;
    }
}
