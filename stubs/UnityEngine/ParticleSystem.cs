// Stand-in for the game engine's ParticleSystem (UnityEngine): plain state, no particles drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMax { get; set; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }

            public MinMaxCurve rate
            {
                get { return system.emissionRate; }
                set { system.emissionRate = value; }
            }
        }

        [SerializeField] private bool emissionEnabled = true;
        private MinMaxCurve emissionRate;

        public float startSize = 1f;

        public bool isPlaying { get; private set; }

        public bool isPaused { get; private set; }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        /// <summary>
        /// Emits nothing here, while Unity spawns pcount particles at once.
        /// </summary>
        public void Emit(int pcount) { }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop() { isPlaying = false; }

        public void Pause()
        {
            if (!isPlaying)
                return;
            isPlaying = false;
            isPaused = true;
        }

        /// <summary>
        /// Does nothing here, while Unity removes every live particle.
        /// </summary>
        public void Clear() { }
    }
}
