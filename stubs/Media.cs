// Stand-in for the Unity engine's camera, rendering, animation, audio, web and UI types (UnityEngine,
// UnityEngine.UI). Nothing is drawn or heard: sizes come from the host, an Animator keeps what it is
// told, and a played sound prints a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Renderer : Component
    {
        /// <summary>The drawn size before scaling, as its host gives it.</summary>
        public Vector2 size = Vector2.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    /// <summary>Keeps its parameters, triggers among them, and the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound " + name);
    }

    /// <summary>A real HTTP GET, done by the time the constructor returns.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes = new byte[0];
        public string error;

        public WWW(string url)
        {
            try
            {
                var response = http.Send(new HttpRequestMessage(HttpMethod.Get, url));
                using var stream = new System.IO.MemoryStream();
                response.Content.ReadAsStream().CopyTo(stream);
                bytes = stream.ToArray();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>A PNG's width and height from its header; anything else gives 8 by 8, as in Unity.</summary>
        public Texture2D texture => bytes.Length >= 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG"
            ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
        int BigEndian(int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
