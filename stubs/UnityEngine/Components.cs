// Stand-in for the Unity engine's built-in components and media types. Rendering, animation and
// audio are plain (sizes and state only): nothing is drawn or heard. Camera projection, the 2D
// trigger overlap of Physics2D.Simulate, clip lengths and image sizes are computed for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum AudioType { UNKNOWN = 0, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; }
        /// <summary>
        /// SetPixels, SetPixel, ReadPixels and both Apply overloads do nothing in this stub and no
        /// pixel data is kept, unlike Unity, where they write the texture's pixels and upload them.
        /// </summary>
        public void SetPixels(Color[] colors) { }
        public void SetPixel(int x, int y, Color color) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        /// <summary>Reads the size from a PNG or JPEG header; the pixels are not decoded.</summary>
        internal bool LoadSize(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        /// <summary>A JPEG header carrying this texture's size and no image data.</summary>
        internal byte[] EncodeHeader()
        {
            return new byte[]
            {
                0xFF, 0xD8, 0xFF, 0xC0, 0x00, 0x0B, 0x08,
                (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 0x01, 0x01, 0x11, 0x00,
                0xFF, 0xD9
            };
        }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) => tex.LoadSize(data);
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable) => tex.LoadSize(data);
        public static byte[] EncodeToJPG(this Texture2D tex) => tex.EncodeHeader();
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) => tex.EncodeHeader();
        /// <summary>
        /// EncodeToPNG returns the same JPEG-style header as EncodeToJPG rather than PNG bytes as
        /// in Unity, and the quality argument of EncodeToJPG is ignored.
        /// </summary>
        public static byte[] EncodeToPNG(this Texture2D tex) => tex.EncodeHeader();
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
        /// <summary>
        /// GetTemporary always makes a new texture, and ReleaseTemporary and Release do nothing,
        /// where Unity pools temporary textures and frees their memory.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
    }

    public sealed class Shader : Object
    {
        public bool isSupported => true;
        /// <summary>
        /// Find returns a new shader even for a name no shader has, where Unity returns null;
        /// isSupported is fixed at true.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// This copy takes only the shader, so color and floats stay at their defaults, whereas
        /// Unity's copy constructor copies all of the source's properties.
        /// </summary>
        public Material(Material source) { shader = source.shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) => m_floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetColor(string name, Color value) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public Vector2[] vertices => new[]
        {
            new Vector2(-pivot.x / pixelsPerUnit, -pivot.y / pixelsPerUnit),
            new Vector2((rect.width - pivot.x) / pixelsPerUnit, -pivot.y / pixelsPerUnit),
            new Vector2((rect.width - pivot.x) / pixelsPerUnit, (rect.height - pivot.y) / pixelsPerUnit),
            new Vector2(-pivot.x / pixelsPerUnit, (rect.height - pivot.y) / pixelsPerUnit)
        };
        /// <summary>
        /// uv is always the whole unit square, whatever part of the texture rect covers, while
        /// Unity's uv gives the rect's place inside the texture.
        /// </summary>
        public Vector2[] uv => new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        public ushort[] triangles => new ushort[] { 0, 2, 1, 0, 3, 2 };

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        /// <summary>pivot is relative to the rect (0..1), as in Unity; stored in pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : ""
            };
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// isVisible here only checks enabled and active, whereas in Unity it is true only when
        /// some camera renders the object.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_positions = new Vector3[2];
        public int positionCount
        {
            get { return m_positions.Length; }
            set { Array.Resize(ref m_positions, value); }
        }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) => m_positions[index];
        public void SetPositions(Vector3[] positions)
        {
            positionCount = positions.Length;
            Array.Copy(positions, m_positions, positions.Length);
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>Projects between world and screen points; renders nothing.</summary>
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.AllSceneComponents())
                {
                    if (c is Camera cam && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float nx = p.x / pixelWidth * 2f - 1f, ny = p.y / pixelHeight * 2f - 1f;
            Vector3 local;
            if (orthographic)
            {
                local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z);
            }
            else
            {
                float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
                local = new Vector3(nx * h * aspect, ny * h, p.z);
            }
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 local = transform.InverseTransformPoint(w);
            float nx, ny;
            if (orthographic)
            {
                nx = local.x / (orthographicSize * aspect);
                ny = local.y / orthographicSize;
            }
            else
            {
                float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
                nx = h == 0 ? 0 : local.x / (h * aspect);
                ny = h == 0 ? 0 : local.y / h;
            }
            return new Vector3((nx + 1f) / 2f * pixelWidth, (ny + 1f) / 2f * pixelHeight, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : (near - transform.position);
            return new Ray(near, dir);
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Time;
        /// <summary>
        /// fullPathHash equals shortNameHash here, while in Unity it hashes the layer-qualified
        /// path; IsName matches only the hash Play was given.
        /// </summary>
        public int fullPathHash => m_Hash;
        public int shortNameHash => m_Hash;
        public float normalizedTime => m_Time;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash;
    }

    /// <summary>Holds the animator's parameters and current state; plays nothing.</summary>
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
        private int m_state;
        private float m_stateStart;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_state = stateNameHash;
            m_stateStart = Time.time - normalizedTime;
        }

        /// <summary>
        /// normalizedTime here is seconds since Play times the current speed, not a fraction of the
        /// state's length as in Unity. Play also takes its normalizedTime as seconds and ignores
        /// the layer. Example: Play at time 4 with 0.5 starts at 3.5, so at time 6 with speed 2
        /// this reads 5.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { m_Hash = m_state, m_Time = (Time.time - m_stateStart) * speed };

        public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
        public bool GetBool(string name) => m_params.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
        public int GetInteger(string name) => m_params.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
        public float GetFloat(string name) => m_params.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no transition here consumes it as Unity's
        /// would, and GetBool on it reads true.
        /// </summary>
        public void SetTrigger(string name) { m_params[StringToHash(name)] = true; }
        public void ResetTrigger(string name) { m_params.Remove(StringToHash(name)); }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int frequency { get; internal set; } = 44100;
        public int channels { get; internal set; } = 2;
        public int samples => (int)(length * frequency);

        /// <summary>The clip's length from the first MPEG frame's bit rate (sound is not decoded).</summary>
        internal static AudioClip FromMpeg(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            int[] rates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
            int start = 0;
            if (data.Length > 10 && data[0] == 'I' && data[1] == 'D' && data[2] == '3')
            {
                start = 10 + ((data[6] & 0x7F) << 21 | (data[7] & 0x7F) << 14 | (data[8] & 0x7F) << 7 | (data[9] & 0x7F));
            }
            int kbps = 128;
            for (int i = start; i + 2 < data.Length; i++)
            {
                if (data[i] == 0xFF && (data[i + 1] & 0xE0) == 0xE0)
                {
                    int r = rates[(data[i + 2] >> 4) & 0x0F];
                    if (r > 0) kbps = r;
                    break;
                }
            }
            return new AudioClip { length = (data.Length - Math.Min(start, data.Length)) * 8f / (kbps * 1000f) };
        }
    }

    /// <summary>Tracks what would play and for how long; no sound is made.</summary>
    public sealed class AudioSource : Behaviour
    {
        private float m_playStart = -1f;
        private bool m_playing;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;

        public bool isPlaying
        {
            get
            {
                if (!m_playing || clip == null) return false;
                if (!loop && Time.time - m_playStart >= clip.length)
                {
                    m_playing = false;
                }
                return m_playing;
            }
        }

        public float time => m_playing ? Time.time - m_playStart : 0f;

        public void Play()
        {
            m_playing = clip != null;
            m_playStart = Time.time;
        }

        public void Play(ulong delay) => Play();
        public void Stop() { m_playing = false; }
        /// <summary>
        /// Pause is the same as Stop here, and UnPause keeps the first start time, so time and the
        /// end check in isPlaying count the paused span; Unity resumes from the paused position.
        /// </summary>
        public void Pause() { m_playing = false; }
        public void UnPause() { m_playing = clip != null; }
        public void PlayOneShot(AudioClip oneShot) { }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public bool isKinematic { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Rect WorldRect()
        {
            Vector3 c = transform.TransformPoint(offset);
            return new Rect(c.x, c.y, 0, 0);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Rect WorldRect()
        {
            Vector3 s = transform.lossyScale;
            float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
            Vector3 c = transform.TransformPoint(offset);
            // The box stays axis-aligned because rotation is not applied, unlike Unity's box
            // collider, which turns with its transform.
            return new Rect(c.x - w / 2f, c.y - h / 2f, w, h);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Rect WorldRect()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector3 c = transform.TransformPoint(offset);
            // The circle is tested as its bounding square, so circles that meet only near the
            // square's corners count as overlapping here, though they would not in Unity.
            return new Rect(c.x - r, c.y - r, 2 * r, 2 * r);
        }
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f;
        public bool simulated = true;
        public Vector2 velocity;
        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
    }

    /// <summary>2D physics reduced to trigger overlap: Simulate sends OnTriggerEnter2D to both sides
    /// when two enabled colliders on layers that collide (ProjectSettings/Layers.json,
    /// "ignoreCollisions") start to overlap, and OnTriggerExit2D when they part.</summary>
    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(int, int)> s_ignored;

        public static bool autoSimulation { get; set; } = true;
        public static bool queriesHitTriggers { get; set; } = true;

        private static HashSet<(int, int)> Ignored
        {
            get
            {
                if (s_ignored == null)
                {
                    s_ignored = new HashSet<(int, int)>();
                    string file = Path.Combine(Application.ProjectPath, "ProjectSettings", "Layers.json");
                    if (File.Exists(file))
                    {
                        var doc = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(file));
                        var pairs = doc["ignoreCollisions"]?.AsArray();
                        if (pairs != null)
                        {
                            foreach (var p in pairs)
                            {
                                IgnoreLayerCollision(LayerMask.NameToLayer((string)p[0]), LayerMask.NameToLayer((string)p[1]), true);
                            }
                        }
                    }
                }
                return s_ignored;
            }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var set = s_ignored ?? (s_ignored = new HashSet<(int, int)>());
            if (ignore)
            {
                set.Add((layer1, layer2));
                set.Add((layer2, layer1));
            }
            else
            {
                set.Remove((layer1, layer2));
                set.Remove((layer2, layer1));
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => Ignored.Contains((layer1, layer2));

        public static bool Simulate(float step)
        {
            var colliders = Engine.AllSceneComponents().OfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Trigger messages are sent here without any Rigidbody2D, whereas Unity needs
                    // a Rigidbody2D on at least one of the pair. Contacts where neither collider
                    // is a trigger give no collision messages at all.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!Overlap(a.WorldRect(), b.WorldRect())) continue;
                    now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                if (s_touching.Contains(pair)) continue;
                Send(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            foreach (var pair in s_touching)
            {
                if (now.Contains(pair)) continue;
                if (pair.Item1 && pair.Item2) Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            s_touching.Clear();
            s_touching.UnionWith(now);
            return true;
        }

        private static bool Overlap(Rect a, Rect b) =>
            a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>())
            {
                if (a && b && mb && mb.isActiveAndEnabled) Engine.CallMessage(mb, message, b);
            }
            foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>())
            {
                if (a && b && mb && mb.isActiveAndEnabled) Engine.CallMessage(mb, message, a);
            }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
