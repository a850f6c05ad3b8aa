// Stand-in for Unity's animation API (Animator, its state/clip/parameter info, Animation, AnimationCurve): parameters and the played state are kept,
// nothing is drawn; the fighters' attack and cast states run their length and send the animation events of their clips.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters and the played state as plain values that each tick drives; nothing is
    /// blended or drawn.
    /// </summary>
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class RuntimeAnimatorController : Object { }

    public class AnimationClip : Object { }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public bool IsName(string name) { return Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class AnimationEvent
    {
        public string stringParameter { get; set; }
    }

    /// <summary>
    /// Keeps the parameters by hash and the state each layer was last told to play (default "Idle"). The fighters'
    /// controller is played as values: AttackTrigger (or SpecialAttackTrigger) enters "Attack" (from any other state) for AttackLength seconds at
    /// the animator's speed and sends the clip's event half way, "Shoot" for the ranged weapon layers (Weapon 6, 18, 21)
    /// else "Hit"; AbilityTrigger/ActionTrigger enter "Cast", whose "ReadySkill" event comes after CastEventTime and
    /// which CastEndTrigger ends; Death1Trigger enters "Death". A finished state goes back to the last idle state played.
    /// Events go to the components of the animator's object, as the engine sends them.
    /// </summary>
    public class Animator : Behaviour, IEngineTick
    {
        public static float AttackLength = 1f, CastLength = 1f, CastEventTime = 0.3f;
        float m_StateTime = -1f, m_StateLength, m_EventTime;
        string m_Event;
        object m_EventArg;
        int m_Idle = StringToHash("Idle");
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
        readonly Dictionary<int, AnimatorControllerParameter> m_Params = new Dictionary<int, AnimatorControllerParameter>();
        readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
        readonly Dictionary<int, int> m_LayerState = new Dictionary<int, int>();
        readonly HashSet<int> m_KnownStates = new HashSet<int>();
        static readonly Dictionary<RuntimeAnimatorController, HashSet<int>> s_ControllerStates = new Dictionary<RuntimeAnimatorController, HashSet<int>>();

        /// <summary>The states seen played: shared by the animators of one controller, else this animator's own.</summary>
        HashSet<int> KnownStates
        {
            get
            {
                if (runtimeAnimatorController == null) return m_KnownStates;
                if (!s_ControllerStates.TryGetValue(runtimeAnimatorController, out HashSet<int> set)) s_ControllerStates[runtimeAnimatorController] = set = new HashSet<int>();
                return set;
            }
        }

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// Lists only the parameters set so far, each one made the first time it is set; Unity
        /// lists the controller's parameters and warns when an unknown one is set.
        /// </summary>
        public AnimatorControllerParameter[] parameters { get { return m_Params.Values.ToArray(); } }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            int h = (int)~crc;
            lock (s_Names) s_Names[h] = name;
            return h;
        }

        void SetParam(int hash, AnimatorControllerParameterType type, object value)
        {
            if (!m_Params.ContainsKey(hash))
            {
                string n; lock (s_Names) s_Names.TryGetValue(hash, out n);
                m_Params[hash] = new AnimatorControllerParameter { name = n, nameHash = hash, type = type };
            }
            m_Values[hash] = value;
        }
        T GetParam<T>(int hash) { return m_Values.TryGetValue(hash, out object v) && v is T t ? t : default(T); }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value)
        {
            string n; lock (s_Names) s_Names.TryGetValue(id, out n);
            if (value && !GetParam<bool>(id) && n != null && BoolEvents.TryGetValue(n, out string e)) Enter(n, BoolStateLength, e, null, BoolStateLength);
            SetParam(id, AnimatorControllerParameterType.Bool, value);
        }

        /// <summary>
        /// The tutorial NPC's chat box: a bool turned on plays its clip (BoolStateLength seconds), whose end sends the
        /// event: isStartRight/Left the box in, then ShowNextContent (its first line); isEndRight/Left out, then OnCompleteStep.
        /// </summary>
        public static float BoolStateLength = 0.3f;
        static readonly Dictionary<string, string> BoolEvents = new Dictionary<string, string>
        {
            ["isStartRight"] = "ShowNextContent", ["isStartLeft"] = "ShowNextContent", ["isEndRight"] = "OnCompleteStep", ["isEndLeft"] = "OnCompleteStep",
        };
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return GetParam<bool>(id); }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { SetParam(id, AnimatorControllerParameterType.Float, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return GetParam<float>(id); }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { SetParam(id, AnimatorControllerParameterType.Int, value); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return GetParam<int>(id); }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { SetParam(id, AnimatorControllerParameterType.Trigger, true); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { SetParam(id, AnimatorControllerParameterType.Trigger, false); }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (stateNameHash == 0) return; // 0 means "the current state" in the engine
            KnownStates.Add(stateNameHash);
            // A layer of -1 plays on layer 0 here, where Unity plays the first state of that name
            // on any layer; a state that no controller has is accepted too.
            m_LayerState[layer < 0 ? 0 : layer] = stateNameHash;
            if (layer > 0) return;
            string n; lock (s_Names) s_Names.TryGetValue(stateNameHash, out n);
            if (n != null && n.ToLowerInvariant().Contains("idle")) m_Idle = stateNameHash;
            m_StateTime = -1f; m_Event = null;
        }

        bool Consume(string trigger)
        {
            int h = StringToHash(trigger);
            if (!GetParam<bool>(h) || !(m_Params.TryGetValue(h, out var p) && p.type == AnimatorControllerParameterType.Trigger)) return false;
            m_Values[h] = false;
            return true;
        }

        void Enter(string state, float length, string evt, object arg, float evtTime)
        {
            Play(StringToHash(state), 0, 0f);
            m_StateTime = 0f; m_StateLength = length; m_Event = evt; m_EventArg = arg; m_EventTime = evtTime;
        }

        void IEngineTick.Tick(float dt)
        {
            if (Consume("Death1Trigger")) { Enter("Death", float.PositiveInfinity, null, null, 0f); return; }
            bool attacking = m_StateTime >= 0f && StateOf(0) == StringToHash("Attack"); // a running attack takes the next trigger when it ends
            bool special = !attacking && Consume("SpecialAttackTrigger");
            if (!attacking && Consume("AttackTrigger") || special)
            {
                int w = GetInteger("Weapon");
                Enter("Attack", AttackLength, w == 6 || w == 18 || w == 21 ? "Shoot" : "Hit", 0, AttackLength / 2f);
            }
            else if (Consume("AbilityTrigger") | Consume("ActionTrigger")) Enter("Cast", CastLength, "ReadySkill", null, CastEventTime);
            else if (Consume("CastEndTrigger") && m_StateTime >= 0f && StateOf(0) == StringToHash("Cast")) m_StateTime = m_StateLength;
            if (m_StateTime < 0f) return;
            m_StateTime += dt * speed;
            if (m_Event != null && m_StateTime >= m_EventTime)
            {
                string e = m_Event; m_Event = null;
                gameObject.SendMessage(e, m_EventArg);
            }
            if (m_StateTime >= m_StateLength && m_StateTime >= 0f) Play(m_Idle, 0, 0f);
        }
        /// <summary>
        /// The transition time is ignored and the state switches at once, where Unity blends over
        /// that many seconds.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName, -1); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }
        /// <summary>
        /// True only for states that an animator of this controller has already played, on any
        /// layer; Unity checks the controller's states on the given layer.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) { return KnownStates.Contains(stateID); }

        int StateOf(int layer) { return m_LayerState.TryGetValue(layer, out int h) ? h : StringToHash("Idle"); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int h = StateOf(layerIndex);
            // fullPathHash here is the short name's hash, so IsName with a "Layer.State" path does
            // not match, unlike in Unity.
            return new AnimatorStateInfo { shortNameHash = h, fullPathHash = h };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string n; lock (s_Names) s_Names.TryGetValue(StateOf(layerIndex), out n);
            // Gives one clip named after the state, made anew on each call; Unity returns the
            // state's own clips with their weights.
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = n ?? "" } } };
        }

        /// <summary>
        /// The IK calls do nothing here.
        /// </summary>
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
    }

    /// <summary>The legacy Animation component: only present, never plays.</summary>
    public sealed class Animation : Behaviour { }

    public struct Keyframe
    {
        public float time { get; }
        public float value { get; }
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Evaluated as straight lines between the keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        /// <summary>
        /// Draws straight lines between the keys; Unity follows the keys' tangents, so curved
        /// values differ.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
