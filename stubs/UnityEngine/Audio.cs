// Stand-in for the Unity engine's audio: an AudioSource plays its clip until the clip's length has passed (unless it
// loops); nothing is heard, each unmuted Play is written to the host's log as "Sound: <clip>".
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float startTime;
        private AudioClip audioClip;

        public AudioClip clip { get { return audioClip; } set { if (value != audioClip) playing = false; audioClip = value; } }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.unscaledTime;
            if (!mute && clip != null) Host.Write("Sound: " + clip.name);
        }

        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }
}
