// Stand-in for the Unity engine (UnityEngine): time, logging, saved prefs, assets, the web
// request and the application calls the scripts make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step;
            now += step;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
        }
    }

    public static class Debug
    {
        static void Write(string text)
        {
            UnityHost.Log.Add(text);
            if (UnityHost.Echo)
            {
                Console.WriteLine(text);
            }
        }

        public static void Log(object message)
        {
            Write(message + string.Empty);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            UnityHost.Exceptions.Add(exception);
            Write("Exception: " + exception);
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get { return UnityHost.Language; }
        }

        public static RuntimePlatform platform
        {
            get { return UnityHost.Platform; }
        }

        public static void OpenURL(string url)
        {
            // Only records and logs the address here; Unity hands it to the operating system to
            // open, for example in a browser.
            UnityHost.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        // The level loads at the end of the frame: every object not kept with DontDestroyOnLoad goes.
        public static void LoadLevelAsync(string levelName)
        {
            // Returns nothing and builds nothing of the named level here, unlike Unity, which
            // returns an AsyncOperation and loads that scene's objects; this stub only removes the
            // old objects, at the end of the next frame.
            UnityHost.LoadedLevel = levelName;
            Scene.loadPending = true;
            Debug.Log("Application.LoadLevelAsync " + levelName);
        }
    }

    // Saved in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// Writes nothing in this stub, unlike Unity, which writes the preferences to disk so they
        /// outlast the run.
        /// </summary>
        public static void Save()
        {
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A real HTTP GET; a coroutine that yields it resumes once it is done.
    public class WWW
    {
        readonly Task task;
        byte[] body;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                    {
                        HttpResponseMessage response = await client.GetAsync(url);
                        body = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    failure = e.GetBaseException().Message;
                    body = new byte[0];
                }
            });
        }

        public string url { get; }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public string error
        {
            get { task.Wait(); return failure; }
        }

        public byte[] bytes
        {
            get { task.Wait(); return body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }

        public Texture2D texture
        {
            // Only the size is read from the data here and no pixels are decoded, unlike Unity,
            // which fills the texture with the decoded image.
            get { return Texture2D.FromPng(bytes); }
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // System.Text.Json fills public fields and public properties by case-sensitive name;
            // Unity's JsonUtility fills only serialized fields, including private ones marked
            // [SerializeField], and ignores properties.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab))
            {
                return prefab;
            }
            if (!loaded.TryGetValue(path, out Object asset))
            {
                asset = LoadFile(path);
                if (asset != null)
                {
                    loaded[path] = asset;
                }
            }
            return asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // A file under Resources/ beside the program: text as TextAsset, .png as Sprite, .wav as AudioClip.
        static Object LoadFile(string path)
        {
            string stem = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            foreach (string ext in new[] { ".txt", ".xml", ".json", ".bytes" })
            {
                if (File.Exists(stem + ext))
                {
                    return new TextAsset(File.ReadAllBytes(stem + ext)) { name = name };
                }
            }
            if (File.Exists(stem + ".png"))
            {
                Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(stem + ".png"));
                texture.name = name;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (File.Exists(stem + ".wav"))
            {
                return new AudioClip { name = name };
            }
            return null;
        }

        internal static void Clear()
        {
            prefabs.Clear();
            loaded.Clear();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // The size from a PNG's header; Unity shows an 8x8 "missing" texture for anything else.
        internal static Texture2D FromPng(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return new Texture2D(8, 8);
            }
            return new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
        }

        static int BigEndian(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Plays nothing here; it logs what it would play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Debug.Log("AudioSource.Play " + (clip != null ? clip.name : "null") + (loop ? " (loop)" : string.Empty));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("AudioSource.PlayOneShot " + (oneShot != null ? oneShot.name : "null"));
        }
    }
}
