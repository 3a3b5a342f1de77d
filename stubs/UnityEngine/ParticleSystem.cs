// Stand-in for the Unity engine: ParticleSystem (playing state in game time and the settings the code reads; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 5, startLifetime = 5, startSize = 1;
        public bool loop = true, playOnAwake = true, enableEmission = true;
        MinMaxCurve emissionRate = new MinMaxCurve { constantMin = 10, constantMax = 10 };
        bool playing;
        float startedAt;

        public struct Particle
        {
            public Vector3 position;
            public float lifetime;
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        /// <summary>
        /// Unity keeps a non-looping system playing until its last particles die; here isPlaying
        /// turns false as soon as duration has passed since Play or OnEnable.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < duration); } }

        public bool isStopped { get { return !isPlaying; } }

        public int particleCount { get { return 0; } }

        public int GetParticles(Particle[] particles) { return 0; }

        public void SetParticles(Particle[] particles, int size) { }

        void OnEnable() { playing = playOnAwake; startedAt = Time.time; }

        void OnDisable() { playing = false; }

        // As in Unity, Play and Stop act on the child systems too.
        public void Play()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                if (!ps.isPlaying) { ps.playing = true; ps.startedAt = Time.time; }
        }

        public void Stop()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.playing = false;
        }
    }
}
