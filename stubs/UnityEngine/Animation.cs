// Stand-in for UnityEngine's legacy Animation (with AnimationState and AnimationClip) and Mecanim's
// Animator: they keep what is playing, for how long and with which parameters, and move no bones.
// A clip with no art lasts one second; a state asked for by name is made on first use, as blank art.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public bool enabled;
        public float time;
        public float speed = 1f;
        public float weight;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length => clip.length;
        public float normalizedTime { get => time / length; set => time = value * length; }
        /// <summary>
        /// Both overloads do nothing here, unlike Unity, where a mixing transform limits the state
        /// to that transform and its children.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
    }

    public class Animation : Behaviour, IEnumerable, EngineLoop.ITicking
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;
                if (!states.TryGetValue(name, out AnimationState s)) AddClip(new AnimationClip { name = name }, name);
                return states[name];
            }
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            states[newName] = new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode == WrapMode.Default ? wrapMode : clip.wrapMode };
        }
        public bool isPlaying => states.Values.Any(s => s.enabled);
        public bool Play() => clip != null && Play(clip.name);
        /// <summary>
        /// Gives true even for a name no clip was added under, unlike Unity, which gives false when
        /// the animation cannot be played.
        /// </summary>
        public bool Play(string name)
        {
            foreach (AnimationState other in states.Values.Where(o => o.layer == this[name].layer)) other.enabled = false;
            return Start(this[name], 1f);
        }
        public void CrossFade(string name) => CrossFade(name, 0.3f);
        /// <summary>
        /// fadeLength is ignored: the layer's other states stop and this one takes full weight at
        /// once, unlike Unity, which fades them over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength)
        {
            foreach (AnimationState other in states.Values.Where(o => o.layer == this[name].layer && o.name != name)) other.enabled = false;
            Start(this[name], 1f);
        }
        public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f) => Start(this[name], targetWeight);
        static bool Start(AnimationState s, float weight)
        {
            if (!s.enabled) s.time = 0;
            s.enabled = true;
            s.weight = weight;
            return true;
        }
        public void Stop()
        {
            foreach (AnimationState s in states.Values) Stop(s);
        }
        public void Stop(string name)
        {
            if (states.TryGetValue(name, out AnimationState s)) Stop(s);
        }
        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0;
        }
        public IEnumerator GetEnumerator() => states.Values.ToArray().GetEnumerator();

        void EngineLoop.ITicking.Tick(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.Values.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if (s.time >= s.length && (mode == WrapMode.Once || mode == WrapMode.Default)) Stop(s);
            }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public int layerCount = 1;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Always one second here, unlike Unity, which gives the length of the current state.
        /// </summary>
        public float length => 1f;
    }

    public class Animator : Behaviour, EngineLoop.ITicking
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        string state;
        float stateTime;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        public int layerCount => runtimeAnimatorController ? runtimeAnimatorController.layerCount : 1;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetLayerWeight(int layer, float weight) => layerWeights[layer] = weight;
        public float GetLayerWeight(int layer) => layerWeights.TryGetValue(layer, out float w) ? w : layer == 0 ? 1f : 0f;
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = normalizedTime;
        }
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);
        /// <summary>
        /// The layer argument is ignored and one state is kept for all layers, unlike Unity, which
        /// tracks a state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = state, normalizedTime = stateTime };

        void EngineLoop.ITicking.Tick(float dt)
        {
            if (enabled) stateTime += dt * speed;
        }
    }
}
