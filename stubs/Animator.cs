// Stand-in for the engine's Animator (stubs/, see README): keeps what it is told and gives it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // A field (not a property) so Instantiate copies it; the host sets it to give clothing layers.
        public int layerCount = 1;

        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        string state;

        // The last state passed to Play (null before any).
        public string currentState => state;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        public void SetInteger(string name, int value) => ints[name] = value;

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }

        public void Play(string stateName) => state = stateName;

        // Out-of-range layers are ignored.
        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (layerIndex >= 0 && layerIndex < layerCount)
            {
                weights[layerIndex] = weight;
            }
        }

        // Layer 0 starts at 1, the others at 0; out of range gives 0.
        public float GetLayerWeight(int layerIndex)
        {
            if (layerIndex < 0 || layerIndex >= layerCount)
            {
                return 0f;
            }
            float w;
            return weights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f);
        }
    }
}
