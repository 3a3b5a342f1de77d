// Stand-in for the Unity engine: AudioSource (playing state and position; nothing is heard). As in Unity, audio runs on
// unscaled time, plays on enable when playOnAwake is set and stops when disabled.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;
        bool playing;
        float startedAt, position;

        float Elapsed { get { return Time.realtimeSinceStartup - startedAt; } }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Elapsed < clip.length); }
        }

        public float time
        {
            get
            {
                if (isPlaying) return loop && clip.length > 0 ? Elapsed % clip.length : Elapsed;
                return playing ? 0 : position;
            }
            set
            {
                if (isPlaying) startedAt = Time.realtimeSinceStartup - value;
                else { playing = false; position = value; }
            }
        }

        // Enabling never stops a source: a parent's Awake may already have played it (Unity enables
        // native components before any script's Awake).
        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() { Stop(); }

        public void Play()
        {
            startedAt = Time.realtimeSinceStartup - position;
            position = 0;
            playing = true;
        }

        public void Pause()
        {
            position = time;
            playing = false;
        }

        public void Stop()
        {
            position = 0;
            playing = false;
        }
    }
}
