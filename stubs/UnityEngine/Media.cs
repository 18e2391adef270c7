// Stand-in for the Unity engine: sprites, sounds and animators as named placeholders; sounds are
// printed as they play and stop.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake;
        bool playing;

        public bool isPlaying => playing && enabled;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => Stop();

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            playing = true;
            Console.WriteLine("[sound] " + clip?.name + " plays");
        }

        public void Stop()
        {
            if (playing) Console.WriteLine("[sound] " + clip?.name + " stops");
            playing = false;
        }

        public void Pause() => Stop();

        /// <summary>
        /// Only prints the clip's name, ignoring position and volume; Unity instead creates a
        /// temporary object that plays the clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
            Console.WriteLine("[sound] " + clip?.name);
    }
}
