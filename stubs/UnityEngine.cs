// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the
// game's scripts and the start in example/ call, doing the plain work those callers need. Every
// object is a UI object here: its transform is a RectTransform anchored at its parent's centre.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum Space
    {
        World,
        Self
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Clones the original's GameObject with fresh components whose serialized fields (public or
        /// [SerializeField]) are copied; lists and arrays are copied, not shared.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = ((Component)(Object)original).gameObject;
            // Only the original's own components are copied, not its child objects, and no Awake
            // runs on the clone. Unity instead clones the whole hierarchy below the original and
            // runs Awake on an active clone.
            GameObject clone = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.GetComponents<Component>())
            {
                Component copy = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        {
                            continue;
                        }
                        object value = field.GetValue(component);
                        if (value is IList && !(value is Object))
                        {
                            value = value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType(), value);
                        }
                        field.SetValue(copy, value);
                    }
                }
            }
            clone.SetActive(source.activeSelf);
            clone.transform.parent = parent;
            return clone.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            // Unity gives a new GameObject a plain Transform, while here each one gets a
            // RectTransform.
            AddComponent(typeof(RectTransform));
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>
        /// Only the flag changes here. Unity would also run OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            // Unity runs Awake on a MonoBehaviour added to an active object, while here nothing
            // runs. Scene sends Awake and Start by reflection instead.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // The name is copied at this point, so a later rename of the GameObject does not reach
            // its components. In Unity, a component's name is always its GameObject's.
            component.name = name;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 position;
        [SerializeField] Quaternion rotation = Quaternion.Euler(0, 0, 0);
        [SerializeField] Vector3 scale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // Local position, rotation and scale are kept as they are. Unity's parent setter keeps
            // the world position instead and changes the local values.
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Vector3 e = rotation.eulerAngles;
            rotation = Quaternion.Euler(e.x + xAngle, e.y + yAngle, e.z + zAngle);
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 size;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// The speaker is not rebuilt: playing writes a line to the engine's log.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Debug.Log("sound: " + name);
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

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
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

    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Kept as Euler angles in 0..360: the code only turns about z, where angles simply add.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public struct Color
    {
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

        public static Color operator /(Color c, float d)
        {
            return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>
    /// The engine's log is standard error, not the screen.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// A portrait phone screen.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    /// <summary>
    /// Ints kept in a plain key=value text file: the path in the environment variable PLAYERPREFS,
    /// else playerprefs.txt in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, int> Load()
        {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(Path))
            {
                foreach (string line in File.ReadAllLines(Path))
                {
                    string[] pair = line.Split('=');
                    int value;
                    if (pair.Length == 2 && int.TryParse(pair[1], out value))
                    {
                        prefs[pair[0].Trim()] = value;
                    }
                }
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Each call rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in prefs)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(Path, lines);
        }
    }
}
