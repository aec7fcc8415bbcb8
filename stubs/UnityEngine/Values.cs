// Stand-in for UnityEngine rendering, animation, audio and IMGUI types: they only hold their values (Camera maps screen to world).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5;
        public float orthographicSize { get { return m_OrthographicSize; } }
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get
            {
                // Returns the first enabled camera of any tag. Unity's Camera.main needs the
                // "MainCamera" tag.
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated, with z simply added. Example: on an
        /// 800×600 screen with size 5, the screen centre maps to the camera's own x and y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * m_OrthographicSize * aspect,
                p.y + (position.y / Screen.height * 2 - 1) * m_OrthographicSize, p.z + position.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private int m_SortingLayerID, m_SortingOrder;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingLayerID { get { return m_SortingLayerID; } set { m_SortingLayerID = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public Color startColor { get; private set; }
        public Color endColor { get; private set; }
        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Mesh : Object { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Texture : Object { }

    public enum TextureFormat { RGB24 = 3 }

    public class RenderTexture : Texture { }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private bool m_EnableEmission = true;
        public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public static int StringToHash(string name) { int h = 17; foreach (char c in name) h = h * 31 + c; return h; }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        /// <summary>
        /// Does nothing, and nothing reads the stored parameters.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even with no clip. Unity's turns false when the clip
        /// ends or when there is none.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class Font : Object
    {
        /// <summary>
        /// Ignores size. Unity uses it for the font it creates.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
        public float lineHeight { get { return fontSize > 0 ? fontSize * 1.2f : 16; } }
    }

    // OnGUI is not called by this engine; the calls only return their neutral values.
    public static class GUI
    {
        public static void Box(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject is not supported on this platform"); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
