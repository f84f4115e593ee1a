// Stand-in for the Unity engine: animation and particles (Animator, ParticleSystem, the old ParticleEmitter); values are kept, nothing moves or is drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Behaviour {
        List<string> names = new List<string>();
        List<int> ints = new List<int>();
        internal string state;
        public void SetInteger(string name, int value) {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); ints.Add(value); } else ints[i] = value;
        }
        public int GetInteger(string name) { int i = names.IndexOf(name); return i < 0 ? 0 : ints[i]; }
        /// <summary>
        /// Play only records the state name. Unlike Unity's Animator, which transitions to that
        /// state, no state runs here, and layer and normalizedTime are ignored.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
    }

    public class ParticleSystem : Component {
        float rate = 10f;
        public struct MinMaxCurve {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct EmissionModule {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
        }
        public EmissionModule emission => new EmissionModule(this);
    }

    public class ParticleEmitter : Component {
        public bool emit = true;
        public float minEmission, maxEmission;
    }

    public class EllipsoidParticleEmitter : ParticleEmitter { }
}
