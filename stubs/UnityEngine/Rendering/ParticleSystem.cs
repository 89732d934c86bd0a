// Stand-in for UnityEngine.ParticleSystem: keeps whether it plays and its emission rate; no particle is made.
// Its renderer (ParticleSystemRenderer) is added beside it, as in Unity, so GetComponent<Renderer>() finds one.
namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        private float rate = 10f;

        public bool isPlaying { get; private set; }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // A handle on the particle system's emission settings: setting through a copy changes the system.
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return new MinMaxCurve(system.rate); }
                set { system.rate = value.constant; }
            }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
