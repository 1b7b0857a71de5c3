// Stands in for the Unity engine (not run here): immediate-mode GUI, blank textures and styles,
// and audio that reports what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public enum EventType
    {
        MouseDown,
        MouseUp,
        Repaint,
        Layout,
    }

    /// <summary>
    /// The event that the current OnGUI pass handles.
    /// </summary>
    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public class GUIStyle
    {
        public string name;
    }

    /// <summary>
    /// Records what each OnGUI pass draws, in screen pixels, for the player to print.
    /// </summary>
    public static class GUI
    {
        internal static List<string> drawn = new List<string>();
        internal static Vector2? tap;
        static Vector2 scroll;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;

        static Rect Draw(string kind, Rect position, string what)
        {
            var m = matrix;
            var r = new Rect(m.translation.x + m.scale.x * (position.x + scroll.x), m.translation.y + m.scale.y * (position.y + scroll.y), m.scale.x * position.width, m.scale.y * position.height);
            drawn.Add(string.Join(" ", kind, Math.Round(r.x), Math.Round(r.y), Math.Round(r.width), Math.Round(r.height), what).TrimEnd());
            return r;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture", position, image.name);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", position, text);
        }

        public static void Box(Rect position, string text)
        {
            Draw("box", position, "");
        }

        /// <summary>
        /// True once for the frame's tap, when the tap lies in the button on screen.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var r = Draw("button", position, style.name);
            if (tap == null || !r.Contains(tap.Value))
                return false;
            tap = null;
            return true;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scroll = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            scroll = Vector2.zero;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("play " + clip.name);
        }

        public void Stop()
        {
            Console.WriteLine("stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }
    }
}
