// Stand-in for Unity's camera, sprites, animation and audio. Nothing is drawn or heard: art is a
// named blank of a size, a sound is a playing flag, and an animation runs only its end event.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main => EngineHost.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
                c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }

        internal Bounds view => new Bounds(transform.position, new Vector3(HalfWidth * 2, orthographicSize * 2));
    }

    /// <summary>A blank picture: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            size = new Vector2(width, height);
        }

        public Vector2 size { get; }
    }

    public abstract class Renderer : Component
    {
        bool wasVisible;
        public abstract Bounds bounds { get; }

        /// <summary>OnBecameInvisible for each renderer that was in the main camera's view and has left it.</summary>
        internal static void CheckVisibility()
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Bounds view = camera.view;
            foreach (Renderer r in EngineHost.Live<Renderer>().ToArray())
            {
                bool visible = r.bounds.Intersects(view);
                if (r.wasVisible && !visible) EngineHost.SendToObject(r.gameObject, "OnBecameInvisible");
                r.wasVisible = visible;
            }
        }

        internal override void Disabled() => wasVisible = false;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public override Bounds bounds => transform.WorldBounds(sprite == null ? Vector2.zero : sprite.size, Vector2.zero);
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<int, bool> bools = new System.Collections.Generic.Dictionary<int, bool>();
        /// <summary>Scene data: the clip's length in seconds, and the method its end event calls on the
        /// object each time the object is enabled (none when null).</summary>
        public float clipLength;
        public string endEvent;

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }

        public void SetBool(int id, bool value) => bools[id] = value;

        internal override void Enabled()
        {
            if (endEvent != null)
                EngineHost.AddTimer(this, clipLength, true, () => gameObject.SendMessage(endEvent));
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        public bool loop;
        /// <summary>Scene data: the clip's length in seconds.</summary>
        public float length = 1;

        public bool isPlaying => playing && (loop || Time.unscaledTime < startedAt + length);

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;

        internal override void Disabled() => playing = false;
    }
}
