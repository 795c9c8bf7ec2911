// Stand-in of the Unity engine: plain components and assets that remember what they were told
// (Animator, AudioSource, Camera, Collider, SphereCollider, Collider2D, CircleCollider2D, Sprite, TextAsset, AudioMixer).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;
        public string playedState { get; private set; } // stand-in only: the state last played
        public void Play(string stateName) => playedState = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here, unlike Unity, where it clears when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour { }

    public abstract class Collider : Behaviour { }

    // overlap when the distance between world positions < the sum of the radii
    public class SphereCollider : Collider
    {
        public float radius;
    }

    public abstract class Collider2D : Behaviour { }

    // a circle in x, y
    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
