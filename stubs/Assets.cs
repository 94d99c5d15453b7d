// Stand-in for Unity's assets and math types: Sprite and AudioClip (the game's art and sound are missing,
// so they are blank placeholders with a name), TextAsset, AudioSource (plays nothing aloud), Vector2,
// Vector3, Color, Color32 and Rect.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    // Nothing plays while it is disabled
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public int priority = 128;

        private bool playing;

        public bool isPlaying
        {
            get { return playing && isActiveAndEnabled; }
        }

        public void Play()
        {
            playing = isActiveAndEnabled;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Compares exactly, unlike Unity, whose Vector2 == treats vectors within a tiny tolerance
        /// as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 vector && this == vector;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public static readonly Color white = new Color(1f, 1f, 1f, 1f);
        public static readonly Color black = new Color(0f, 0f, 0f, 1f);

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        private static byte ToByte(float channel)
        {
            return (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            // Only the height is kept, and x, y and width are dropped, unlike Unity's Rect, which
            // stores all four values.
            this.height = height;
        }

        public float height { get; }
    }
}
