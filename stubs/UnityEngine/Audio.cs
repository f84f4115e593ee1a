// Stand-in for the Unity engine: audio (AudioSource, AudioClip, AudioListener); nothing sounds, each play prints the clip's name.
namespace UnityEngine {
    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, ignoreListenerPause, ignoreListenerVolume;
        bool playing;
        /// <summary>
        /// This stays true until Stop is called, even after a non-looping clip would have ended,
        /// unlike Unity.
        /// </summary>
        public bool isPlaying => playing;
        public void Play() {
            if (clip == null) return;
            playing = true;
            Engine.Print("play: " + clip.name);
        }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) { if (clip != null) Engine.Print("play: " + clip.name); }
    }

    public static class AudioListener {
        public static bool pause;
        public static float volume = 1f;
        internal static void Reset() { pause = false; volume = 1f; }
    }
}
