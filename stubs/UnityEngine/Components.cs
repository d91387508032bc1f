// Stand-in for the Unity engine: camera, animator, audio, particles, sprites and immediate-mode GUI.
// There is no renderer, no animation playback and no audio device: sounds are printed as
// "sound: NAME", the animator only keeps the name of its current state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        static float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float nx = pixel.x / Screen.width * 2 - 1, ny = pixel.y / Screen.height * 2 - 1;
            var local = new Vector3(nx * Tan * Aspect, ny * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (z * Tan) + 1) / 2 * Screen.height, l.z);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public float speed = 1;
        [NonSerialized] string state = "";
        public bool playback { get; private set; }

        /// <summary>A stable number for a name (FNV-1a), remembered so triggers can name their state.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            names[(int)h] = name;
            return (int)h;
        }

        /// <summary>Each trigger is named after the state it leads to.</summary>
        public void SetTrigger(int id) { if (names.TryGetValue(id, out var n)) state = n; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
        public void StartPlayback() => playback = true;
        public void StopPlayback() => playback = false;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        void Print(AudioClip c)
        {
            if (c != null) Engine.Output("sound: " + c.name + (pitch != 1 ? " (pitch " + pitch + ")" : ""));
        }

        public void Play() { if (clip == null) return; isPlaying = true; Print(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => Print(c);
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>A field type only: the scripts never draw one.</summary>
    public class GUITexture : Behaviour { }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>True on the frame the mouse is released inside the rect (GUI y runs from the top).</summary>
        public static bool Button(Rect position, string text, GUIStyle style) =>
            Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }
}
