// Stand-in for Unity's UnityEngine.Animator (engine animation): the controller's bool and trigger
// parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        [SerializeField] float m_Speed = 1f;

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) && v; }

        // A trigger is a bool that stays set until a transition consumes it.
        public void SetTrigger(string name) { m_Bools[name] = true; }
    }
}
