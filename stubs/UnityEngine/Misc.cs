// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs, Resources, Debug, Animation, audio, textures, sprites, WWW, the Android bridge and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum TextureFormat { RGB24 = 3 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get; internal set; } = Path.GetFullPath("save");
        public static string streamingAssetsPath => EngineHost.StreamingAssetsPath;
        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        /// <summary>
        /// Writes an all-black PNG of the screen size instead of the rendered frame that Unity
        /// captures.
        /// </summary>
        public static void CaptureScreenshot(string file) => File.WriteAllBytes(Path.Combine(persistentDataPath, file), BlankPng(Screen.width, Screen.height));

        static byte[] BlankPng(int w, int h)
        {
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(w * 3 + 1) * h]);
            var head = new byte[13]; Put(head, 0, w); Put(head, 4, h); head[8] = 8; head[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", head); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            Put(b, 0, data.Length); Encoding.ASCII.GetBytes(type, 0, 4, b, 4); data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < b.Length - 4; i++) { crc ^= b[i]; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1))); }
            Put(b, b.Length - 4, (int)~crc);
            s.Write(b);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out var v) && v is int i ? i : fallback;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out var v) && v is string s ? s : fallback;
        public static void SetString(string key, string value) => values[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, values.Select(p => (p.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(f[2]) : (object)Uri.UnescapeDataString(f[2]);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }

    public static class Resources
    {
        /// <summary>
        /// Only a .json file is found, and it is returned as a TextAsset; Unity loads assets of any
        /// type from a Resources folder.
        /// </summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(EngineHost.ResourcesPath, path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    // A clip "plays" for its length of game time (SetLength per clip; 0.5 s otherwise) and draws nothing.
    public class Animation : Behaviour
    {
        public string clip = "default";
        public bool playAutomatically = true; // the default clip plays when the object becomes active
        void OnEnable() { if (playAutomatically) Play(); }
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        string playing;
        double end;
        public void SetLength(string clip, float seconds) => lengths[clip] = seconds;
        public bool isPlaying => playing != null && Engine.now < end - 1e-6;
        public bool IsPlaying(string name) => isPlaying && playing == name;
        public bool Play() => Play(clip);
        /// <summary>
        /// Returns true even for a clip that was never set up, where Unity returns false.
        /// </summary>
        public bool Play(string name) { playing = name; end = Engine.now + (lengths.TryGetValue(name, out var l) ? l : 0.5f); return true; }
        public void CrossFade(string name) => Play(name);
        public void Stop() => playing = null;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        public void Play() { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip, float volume = 1) { }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false) { this.width = width; this.height = height; }
        /// <summary>
        /// Only checks the PNG signature and reads width and height from the header; Unity decodes
        /// the pixels and also accepts JPG, which fails here.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class ParticleSystem : Component { public void Emit(int count) { } }

    public class WWW
    {
        public byte[] bytes { get; }
        /// <summary>
        /// Reads a local file at once instead of downloading; a missing file or a web address gives
        /// an empty byte array.
        /// </summary>
        public WWW(string url)
        {
            var path = url.StartsWith("file://") ? url.Substring(7) : url;
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
    }

    // The C# stand-in for a Java class is the loaded C# type whose full name is the Java class name.
    public class AndroidJavaObject : IDisposable
    {
        internal object target;
        internal AndroidJavaObject(object target) => this.target = target;
        public T Call<T>(string method, params object[] args) => (T)Invoke(target?.GetType(), target, method, args, typeof(T));
        public void Dispose() { }

        internal static object Invoke(Type type, object target, string method, object[] args, Type result)
        {
            var m = type?.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance))
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            // A missing method is printed and a default value returned, where Unity throws an
            // exception.
            if (m == null) { Console.WriteLine("AndroidJava: no " + method + " on " + (type?.FullName ?? "a missing class")); return result.IsValueType && result != typeof(void) ? Activator.CreateInstance(result) : null; }
            object r = null;
            try { r = m.Invoke(target, m.GetParameters().Select((p, i) => Engine.Convert(args[i], p.ParameterType)).ToArray()); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            if (result == typeof(AndroidJavaObject)) return r == null ? null : new AndroidJavaObject(r);
            return result == typeof(void) ? null : Engine.Convert(r, result);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;
        public AndroidJavaClass(string className) : base(null) =>
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
        public void CallStatic(string method, params object[] args) => Invoke(type, null, method, args, typeof(void));
        public T CallStatic<T>(string method, params object[] args) => (T)Invoke(type, null, method, args, typeof(T));
    }

    public static class AndroidJNI { public static int AttachCurrentThread() => 0; }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
