// Stand-in for the Unity engine's services (Physics, Input, Resources, Application, PlayerPrefs,
// Debug): box triggers, input fed by the player for a frame, assets the player registers, and
// settings kept in a file. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        private static readonly HashSet<(int, int)> _ignored = new HashSet<(int, int)>();
        private static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            (int, int) pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                _ignored.Add(pair);
            }
            else
            {
                _ignored.Remove(pair);
            }
        }

        private struct Box
        {
            public Collider Collider;
            public Vector3 Min;
            public Vector3 Max;
        }

        private static Box BoxOf(Collider collider)
        {
            Transform t = collider.transform;
            Vector3 scale = t.lossyScale;
            Vector3 center = t.position + t.rotation * Vector3.Scale(scale, collider.center);
            // The box stays axis-aligned: rotation moves its center but not its extent, unlike a
            // rotated Unity BoxCollider.
            Vector3 half = Vector3.Scale(collider.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) / 2f;
            return new Box { Collider = collider, Min = center - half, Max = center + half };
        }

        private static bool Overlap(Box a, Box b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        /// <summary>
        /// One fixed step's triggers: pairs that start to overlap get OnTriggerEnter, those that
        /// still do OnTriggerStay, those that part OnTriggerExit, on both sides.
        /// </summary>
        internal static void Step()
        {
            // Every enabled collider takes part, with no Rigidbody or trigger flag needed as Unity
            // would require, and each pair is tested once, so n colliders cost n(n-1)/2 tests.
            List<Box> boxes = Engine.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.Components.OfType<Collider>()).Where(c => c.enabled).Select(BoxOf).ToList();
            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i].Collider;
                    Collider b = boxes[j].Collider;
                    if (a.gameObject != b.gameObject && !_ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer))) && Overlap(boxes[i], boxes[j]))
                    {
                        contacts.Add((a, b));
                    }
                }
            }
            HashSet<(Collider, Collider)> previous = _contacts;
            _contacts = contacts;
            foreach ((Collider a, Collider b) in contacts)
            {
                string message = previous.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Tell(a, b, message);
                Tell(b, a, message);
            }
            foreach ((Collider a, Collider b) in previous.Where(p => !contacts.Contains(p)))
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Tell(a, b, "OnTriggerExit");
                    Tell(b, a, "OnTriggerExit");
                }
            }
        }

        private static void Tell(Collider self, Collider other, string message)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in self.gameObject.Components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                Engine.Send(behaviour, message, other);
            }
        }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        private static bool _mouseDown;
        private static bool _mouseHeld;
        private static bool _mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);
        /// <summary>
        /// Only button 0 is modelled; Unity also reports buttons 1 and 2, which here are always
        /// false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && _mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && _mouseUp;

        /// <summary>
        /// The player: the key is down for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key) => _keysDown.Add(key);

        /// <summary>
        /// The player: the mouse button's state and place for the next frame.
        /// </summary>
        public static void SetMouse(bool down, bool held, bool up, Vector3 position)
        {
            _mouseDown = down;
            _mouseHeld = held;
            _mouseUp = up;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            _mouseDown = false;
            _mouseHeld = false;
            _mouseUp = false;
        }
    }

    public enum KeyCode
    {
        None,
        Backspace,
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance) =>
            _assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;

        /// <summary>
        /// The player: an asset under a path; a GameObject becomes a prefab, outside the scene.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            _assets[path] = asset;
            if (asset is GameObject go)
            {
                Engine.MakePrefab(go);
            }
        }
    }

    public enum SystemLanguage
    {
        Belarusian,
        English,
        Russian,
        Ukrainian,
        Unknown
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, else one under the user's home.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".santa-gifts");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Languages outside these four give Unknown, though Unity's enum names many more,
                // and the answer comes from the current culture rather than the operating system's
                // language as in Unity.
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "be": return SystemLanguage.Belarusian;
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static bool QuitRequested { get; private set; }

        public static void Quit()
        {
            // Only records the request; nothing shuts down here, where a Unity build would close.
            QuitRequested = true;
        }
    }

    /// <summary>
    /// Integer settings kept in a file in persistentDataPath, a "key=value" line each.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, int> Read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int split = line.IndexOf('=');
                    if (split > 0 && int.TryParse(line.Substring(split + 1), out int value))
                    {
                        values[line.Substring(0, split)] = value;
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            // Each SetInt rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "=" + v.Value));
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message, Object context) => Console.Error.WriteLine(message + " (" + context?.name + ")");
    }
}
