// Stand-in for the engine: time, input, screen, application, debug, prefs, resources, WWW, audio,
// cameras, GUI and plain data holders for materials, textures and sprites. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static float delta;
        public static float timeScale = 1f;
        public static float deltaTime => delta;
        public static float time => (float)Engine.time;
        public static float realtimeSinceStartup => (float)Engine.realtime;
    }

    public static class Input
    {
        public static Vector3 acceleration { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here and start at 854 by 480, while Unity's Screen.width and
        /// Screen.height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 854;
        public static int height { get; set; } = 480;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, English }
    public enum HideFlags { None, DontSave }
    public enum TextureFormat { ARGB32 }
    public enum TextureWrapMode { Repeat, Clamp }

    public static class Application
    {
        /// <summary>
        /// Always reports Android in this stub, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath { get; set; } = AppContext.BaseDirectory;
        public static string persistentDataPath { get; set; } = Path.GetTempPath();
        /// <summary>
        /// Always English in this stub, unlike Unity, which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Only prints the address to standard output, while Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        /// <summary>
        /// Errors go to standard output exactly as Log does, while Unity records them at error
        /// level.
        /// </summary>
        public static void LogError(object message) => Console.Out.WriteLine(message);
    }

    // The engine's own prefs, kept in a file under persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "unity.prefs.json");

        internal static void Reload() => values = null;
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    try { values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)); }
                    catch (Exception) { values = null; }
                    values ??= new Dictionary<string, string>();
                }
                return values;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;
        /// <summary>
        /// Every SetInt rewrites the whole file at once, while Unity writes prefs to disk on
        /// PlayerPrefs.Save or at quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Write(); }
        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file)) return null;
                var so = (ScriptableObject)JsonSerializer.Deserialize(File.ReadAllText(file), type, opts);
                so.name = Path.GetFileName(path);
                return so;
            }
            // GameObject and component loads always give null here, while Unity returns the stored
            // prefab.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            // An untyped load here always yields an AudioClip named after the path, while Unity
            // returns whatever asset is stored there.
            Type t = type == typeof(Object) ? typeof(AudioClip) : type == typeof(Texture) ? typeof(Texture2D) : type;
            if (t.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = Path.GetFileName(path);
            return o;
        }
    }

    // A real HTTP request (through HttpClient.DefaultProxy); a coroutine waits on it until done.
    // Polling waits for the answer (up to 10 s) so runs on the virtual clock repeat exactly.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> task;
        byte[] data = new byte[0];
        string err;
        bool done;

        public WWW(string url) { task = client.GetAsync(url); }
        public WWW(string url, byte[] postData) { task = client.PostAsync(url, new ByteArrayContent(postData ?? new byte[0])); }
        public void Dispose() => client.Dispose();

        public override bool keepWaiting => !isDone;
        public bool isDone
        {
            get
            {
                if (done) return true;
                try
                {
                    // Blocks until the request finishes or times out, while Unity's isDone returns
                    // false at once while the request is still running.
                    HttpResponseMessage r = task.Result;
                    data = r.Content.ReadAsByteArrayAsync().Result;
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = (e.InnerException ?? e).Message; }
                return done = true;
            }
        }
        public string error => isDone ? err : null;
        public byte[] bytes => isDone ? data : null;
        public string text => isDone ? System.Text.Encoding.UTF8.GetString(data) : null;
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (isDone) t.LoadImage(data);
                return t;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        [NonSerialized] double startedAt = -1, endsAt;
        public float time
        {
            get => isPlaying ? (float)(Engine.realtime - startedAt) : 0f;
            set { if (isPlaying) Begin(Engine.realtime - value); }
        }
        public bool isPlaying => startedAt >= 0 && enabledFlag && gameObject.activeInHierarchy && (loop || Engine.realtime < endsAt);
        public void Play() { if (enabledFlag && gameObject.activeInHierarchy) Begin(Engine.realtime); }
        void Begin(double at)
        {
            startedAt = at;
            endsAt = at + (clip ? clip.length : 0f);
        }
        public void Stop() => startedAt = -1;
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.objects)
                    if (!go.dead && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabledFlag)
                            {
                                if (go.tag == "MainCamera") return cam;
                                // When no enabled camera is tagged MainCamera, this falls back to
                                // the first enabled camera, while Unity returns null.
                                first ??= cam;
                            }
                return first;
            }
        }
    }

    public class ReflectionProbe : Behaviour
    {
        /// <summary>
        /// Renders nothing and always returns 0, while Unity returns an ID for a real render.
        /// </summary>
        public int RenderProbe() => 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];
        public Material[] materials
        {
            get { if (mats.Length == 0) mats = new[] { new Material((Shader)null) }; return mats; }
            set => mats = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        public bool isSupported => true;
        /// <summary>
        /// Gives a new shader for any name, while Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; else props[prop] = c; }
        public void SetFloat(string prop, float v) => props[prop] = v;
        public void SetTexture(string prop, Texture t) => props[prop] = t;
        public void SetTextureOffset(string prop, Vector2 o) { if (prop == "_MainTex") mainTextureOffset = o; else props[prop] = o; }
    }

    public class Texture : Object
    {
        public int width, height;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { Init(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
        Texture2D() : this(1, 1) { }
        void Init(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

        /// <summary>
        /// Out-of-range coordinates are ignored here, while Unity clamps or repeats them according
        /// to the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] c) => pixels = (Color[])c.Clone();
        public bool Resize(int w, int h) { Init(w, h); return true; }
        public void Apply() { }
        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Init(img.Width, img.Height);
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int i = ((height - 1 - y) * width + x) * 4;
                        pixels[y * width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
                    }
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
        public static bool supportsRenderTextures => true;
    }

    public static class GUI
    {
        public static bool Button(Rect r, string text)
        {
            if (!(Engine.guiClick is Vector2 p && r.Contains(p))) return false;
            Engine.guiClick = null;
            return true;
        }
        public static void DrawTexture(Rect r, Texture image) { }
    }


    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static AsyncOperation LoadSceneAsync(string name) => Engine.LoadSceneAsync(name);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
