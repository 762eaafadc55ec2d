// Stand-ins for UnityEngine.Animator, AnimatorStateInfo, AnimatorControllerParameter and
// StateMachineBehaviour (engine animation). Nothing is animated. The animator keeps the
// parameters set on it and a current state. The animator controllers (state graphs) are engine
// assets that are missing here, so the transitions the game waits on are read from one data file,
// AnimatorTransitions.json beside this one, copied beside the program:
//   {
//     "parameters": { "<parameter>": "<state>", "<parameter>=<value>": "<state>" },
//     "states":     { "<state>": { "next": "<state>", "after": <seconds> } }
//   }
// On the animator's next step (once a frame, after Update, or when Animator.Update is called) each trigger set since the last step,
// each bool set and each integer set looks up "<name>=<value>" (values as true/false or a number)
// and then "<name>" (for a trigger, a bool set true or any integer); a state found there that is
// not the current one becomes the current one. A state listed under "states" moves on to "next"
// after "after" seconds (scaled by speed). Each change calls OnStateExit on the old state and then
// OnStateEnter on the new one, on the behaviours the code got with GetBehaviour<T>. The animator
// starts in no state ("") and goes back to it, dropping pending triggers, when its object is
// inactive or it is disabled, as the engine resets an animator that stops playing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Play-time state (not copied by Instantiate: a copy starts afresh).
        private class Runtime
        {
            public string state = "";
            public float stateTime;
            public bool stepping;
            public int generation;      // of the step registered last; an older registration stops
            public readonly List<string> pending = new List<string>();
            public readonly List<string> names = new List<string>();
            public readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public readonly Dictionary<Type, StateMachineBehaviour> behaviours = new Dictionary<Type, StateMachineBehaviour>();
        }

        private Runtime m_Runtime;
        private float m_Speed = 1f;

        private Runtime R
        {
            get
            {
                if (m_Runtime == null) m_Runtime = new Runtime();
                return m_Runtime;
            }
        }

        public bool isInitialized { get { return true; } }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        /// <summary>The parameters set on this animator so far, in the order they were first set.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                List<string> names = R.names;
                AnimatorControllerParameter[] result = new AnimatorControllerParameter[names.Count];
                for (int i = 0; i < names.Count; i++) result[i] = new AnimatorControllerParameter { name = names[i] };
                return result;
            }
        }

        public void SetTrigger(string name)
        {
            Keep(name, true);
            Queue(name);
        }

        public void SetTrigger(int id)
        {
            string name;
            if (s_HashNames.TryGetValue(id, out name)) SetTrigger(name);
        }

        public void ResetTrigger(string name)
        {
            Keep(name, false);
            R.pending.RemoveAll(k => k == name);
        }

        public void SetBool(string name, bool value)
        {
            Keep(name, value);
            Queue(name + "=" + (value ? "true" : "false"));
            if (value) Queue(name);
        }

        public void SetInteger(string name, int value)
        {
            Keep(name, value);
            Queue(name + "=" + value);
            Queue(name);
        }

        public void SetFloat(string name, float value) { Keep(name, value); }

        public bool GetBool(string name) { object v; return R.values.TryGetValue(name, out v) && v is bool && (bool)v; }
        public int GetInteger(string name) { object v; return R.values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public float GetFloat(string name) { object v; return R.values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

        /// <summary>Steps the animator now: pending parameters apply and deltaTime passes.</summary>
        public void Update(float deltaTime)
        {
            if (m_Runtime != null && m_Runtime.stepping) Step(m_Runtime, deltaTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(R.state); }

        /// <summary>This animator's one instance of the behaviour type, made on first ask.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            StateMachineBehaviour b;
            if (!R.behaviours.TryGetValue(typeof(T), out b))
            {
                b = (StateMachineBehaviour)Activator.CreateInstance(typeof(T));
                b.name = typeof(T).Name;
                R.behaviours[typeof(T)] = b;
            }
            return (T)b;
        }

        private static readonly Dictionary<int, string> s_HashNames = new Dictionary<int, string>();

        /// <summary>CRC-32 of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte c in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= c;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            int hash = (int)~crc;
            s_HashNames[hash] = name;
            return hash;
        }

        private void Keep(string name, object value)
        {
            Runtime r = R;
            if (!r.values.ContainsKey(name)) r.names.Add(name);
            r.values[name] = value;
        }

        private void Queue(string key)
        {
            Runtime r = R;
            r.pending.Add(key);
            if (r.stepping) return;
            r.stepping = true;
            int generation = ++r.generation;
            StandInTick.Add(dt => generation == r.generation && r.stepping && Step(r, dt));
        }

        private bool Step(Runtime r, float deltaTime)
        {
            if (this == null || !ReferenceEquals(m_Runtime, r)) return false;
            if (!enabled || !gameObject.activeInHierarchy)
            {
                r.state = "";
                r.stateTime = 0f;
                r.pending.Clear();
                r.stepping = false;
                return false;
            }

            string[] keys = r.pending.ToArray();
            r.pending.Clear();
            foreach (string key in keys)
            {
                string target = AnimatorTransitions.StateFor(key);
                if (target != null && target != r.state) ChangeState(r, target);
            }

            r.stateTime += deltaTime * m_Speed;
            AnimatorTransitions.Timed timed = AnimatorTransitions.TimedFor(r.state);
            if (timed != null && r.stateTime >= timed.after) ChangeState(r, timed.next);

            if (r.state.Length > 0)
            {
                foreach (StateMachineBehaviour b in new List<StateMachineBehaviour>(r.behaviours.Values))
                    b.OnStateUpdate(this, new AnimatorStateInfo(r.state), 0);
            }

            if (r.state.Length == 0 && r.pending.Count == 0)
            {
                r.stepping = false;
                return false;
            }
            return true;
        }

        private void ChangeState(Runtime r, string target)
        {
            string old = r.state;
            List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>(r.behaviours.Values);
            if (old.Length > 0)
            {
                foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, new AnimatorStateInfo(old), 0);
            }
            r.state = target;
            r.stateTime = 0f;
            foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, new AnimatorStateInfo(target), 0);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name) { m_Name = name; }

        /// <summary>True for the state's name, alone or after its layer ("Base Layer.NAME").</summary>
        public bool IsName(string name)
        {
            string state = m_Name ?? "";
            return name == state || name == "Base Layer." + state;
        }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>The transitions file (see the top of this file), read once.</summary>
    internal static class AnimatorTransitions
    {
        internal class Timed
        {
            public string next;
            public float after;
        }

        private static string s_Path;
        private static Dictionary<string, string> s_Parameters = new Dictionary<string, string>();
        private static Dictionary<string, Timed> s_States = new Dictionary<string, Timed>();

        public static string StateFor(string key)
        {
            Load();
            string state;
            return s_Parameters.TryGetValue(key, out state) ? state : null;
        }

        public static Timed TimedFor(string state)
        {
            Load();
            Timed timed;
            return s_States.TryGetValue(state, out timed) ? timed : null;
        }

        private static void Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "AnimatorTransitions.json");
            if (path == s_Path) return;
            s_Path = path;
            s_Parameters = new Dictionary<string, string>();
            s_States = new Dictionary<string, Timed>();
            if (!File.Exists(path)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement section;
                if (doc.RootElement.TryGetProperty("parameters", out section))
                {
                    foreach (JsonProperty p in section.EnumerateObject()) s_Parameters[p.Name] = p.Value.GetString();
                }
                if (doc.RootElement.TryGetProperty("states", out section))
                {
                    foreach (JsonProperty p in section.EnumerateObject())
                    {
                        s_States[p.Name] = new Timed
                        {
                            next = p.Value.GetProperty("next").GetString(),
                            after = p.Value.GetProperty("after").GetSingle()
                        };
                    }
                }
            }
        }
    }
}
