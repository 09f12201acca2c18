// Stand-in for Unity's Animator (parameters kept, states played by name), AnimatorStateInfo, and the legacy Animation
// component with AnimationClip and WrapMode. No controller assets and no curves: a state or clip "plays" for its length
// in scaled time; where a controller would move to another state, the host or a test plays it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string stateName, stateTag;
        readonly float start, stateLength;

        internal AnimatorStateInfo(string name, string tag, float start, float length)
        {
            stateName = name ?? ""; stateTag = tag ?? ""; this.start = start; stateLength = length;
        }

        // Matches "state" or "Layer.state", whichever form the state was played with.
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(name) || stateName.Length == 0) return false;
            return name == stateName || name.EndsWith("." + stateName) || stateName.EndsWith("." + name);
        }
        public bool IsTag(string tag) { return stateTag.Length > 0 && tag == stateTag; }
        public float length { get { return stateLength; } }
        // Loops completed plus the fraction of the current one, from the scaled time since the state was played.
        public float normalizedTime { get { return stateName.Length == 0 || stateLength <= 0 ? 0f : (Time.time - start) / stateLength; } }
    }

    public class Animator : Behaviour
    {
        struct State { public string name, tag; public float start, length; }

        // Runtime state: a clone starts from the defaults, as it would from its controller.
        [NonSerialized] Dictionary<string, float> parameters;
        [NonSerialized] Dictionary<int, State> states;
        Dictionary<string, float> Params { get { return parameters ?? (parameters = new Dictionary<string, float>()); } }
        Dictionary<int, State> States { get { return states ?? (states = new Dictionary<int, State>()); } }

        float Get(string name) { float v; return Params.TryGetValue(name, out v) ? v : 0f; }

        public void SetBool(string name, bool value) { Params[name] = value ? 1f : 0f; }
        public void SetFloat(string name, float value) { Params[name] = value; }
        public void SetInteger(string name, int value) { Params[name] = value; }
        // A trigger stays set until ResetTrigger (no controller consumes it); GetBool reads it, as in Unity.
        public void SetTrigger(string name) { Params[name] = 1f; }
        public void ResetTrigger(string name) { Params[name] = 0f; }
        public bool GetBool(string name) { return Get(name) != 0f; }
        public float GetFloat(string name) { return Get(name); }
        public int GetInteger(string name) { return (int)Get(name); }

        // Unity's Play; layer -1 means layer 0 here (no controller to search). normalizedTime starts the state part-way.
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            PlayState(stateName, layer < 0 ? 0 : layer, null, 1f, normalizedTime);
        }

        // Host/test API: play a state as the controller would, with its tag (for IsTag) and clip length in seconds.
        public void PlayState(string stateName, int layer = 0, string tag = null, float length = 1f, float normalizedTime = 0f)
        {
            States[layer] = new State { name = stateName, tag = tag, length = length, start = Time.time - normalizedTime * length };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            State s;
            if (!States.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo(null, null, 0f, 0f);
            return new AnimatorStateInfo(s.name, s.tag, s.start, s.length);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        // Seconds; read-only in Unity (from the curves), set by the host here since there are no curves.
        public float length { get; set; } = 1f;
    }

    // Legacy Animation: Play() runs the default clip for its length (Once) or until Stop (looping wrap modes).
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;

        [NonSerialized] bool playing;
        [NonSerialized] float start;
        [NonSerialized] WrapMode playingMode;

        public bool Play()
        {
            if (clip == null) return false;
            playing = true; start = Time.time; playingMode = wrapMode;
            return true;
        }

        public void Stop() { playing = false; }

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null) return false;
                bool endless = playingMode == WrapMode.Loop || playingMode == WrapMode.PingPong || playingMode == WrapMode.ClampForever;
                return endless || Time.time - start < clip.length;
            }
        }
    }
}
