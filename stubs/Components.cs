// Stand-in for the Unity engine, not the engine itself: the components and assets that the game's
// scripts use, each printing what a player would see or hear.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        Sprite current;

        public Sprite sprite
        {
            get { return current; }
            set { Engine.Show(ref current, value, gameObject.name + " sprite"); }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float end;

        public bool isPlaying => Time.time < end;

        public void Play()
        {
            end = Time.time + clip.length;
            Engine.Print("sound " + clip.name);
        }
    }

    /// <summary>
    /// Plays states by name; a state given in clips ends after its length with the call given there
    /// (the clip's animation events, which the scene gives).
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, (float length, Action end)> clips = new Dictionary<string, (float, Action)>();
        public string state;
        Action ending;
        float end;

        public void Play(string stateName)
        {
            if (stateName == state)
            {
                return;
            }
            state = stateName;
            Engine.Print(gameObject.name + " plays " + state);
            clips.TryGetValue(state, out var clip);
            ending = clip.end;
            end = Time.time + clip.length;
        }

        void Update()
        {
            if (ending != null && Time.time >= end)
            {
                Action call = ending;
                ending = null;
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}
