// A plain stand-in for Unity's audio and the audio device, not the engine itself: a clip is a blank
// placeholder with a name and a length, and the speaker is a line printed for each Play, Pause,
// Stop and PlayOneShot.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public float time { get; private set; }

        /// <summary>Starts the clip from the beginning, or resumes it where Pause left it.</summary>
        public void Play()
        {
            if (isPlaying) time = 0f;
            isPlaying = clip != null;
            Say("Play", clip, volume);
        }

        public void Pause()
        {
            isPlaying = false;
            Say("Pause", clip, volume);
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
            Say("Stop", clip, volume);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Say("PlayOneShot", clip, volume * volumeScale);

        void Update()
        {
            if (isPlaying && (time += Time.deltaTime) >= clip.length)
            {
                time = loop ? time - clip.length : 0f;
                isPlaying = loop;
            }
        }

        void Say(string action, AudioClip played, float at) =>
            Console.WriteLine(FormattableString.Invariant($"{name}: {action} {played?.name}, volume {at:0.##}"));
    }
}
