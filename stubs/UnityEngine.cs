// A plain stand-in for the Unity engine, holding only what the game's scripts call and what the
// engine's side needs to drive them (objects, messages, input and frames): no physics or rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        // The newest object of that name, so a scene built again hides the one before.
        public static GameObject Find(string name)
        {
            return all.LastOrDefault(gameObject => gameObject.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, private or not, on each MonoBehaviour of this object,
        // with the value as its argument when it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine up to its first yield at once; Time.Step resumes it later.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Time.running.Add(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static readonly List<IEnumerator> running = new List<IEnumerator>();
        public static float deltaTime;

        // One frame step: lets the seconds pass and resumes each coroutine whose WaitForSeconds is over.
        public static void Step(float seconds)
        {
            deltaTime = seconds;
            foreach (IEnumerator routine in running.ToList())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                if (wait != null && (wait.seconds -= seconds) > 0f)
                    continue;
                if (!routine.MoveNext())
                    running.Remove(routine);
            }
        }
    }

    public static class Input
    {
        // Set by the engine's side for each frame: button 0 going down or up, and the pointer.
        public static bool mouseButtonDown;
        public static bool mouseButtonUp;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonUp;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main;

        public Camera()
        {
            main = this;
        }

        // One screen unit is one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position;

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class TrailRenderer : Renderer
    {
        public int positionCount;

        public void Clear()
        {
            positionCount = 0;
        }
    }

    public class Material
    {
        public Color color = Color.white;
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

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }

    public struct Color
    {
        public static readonly Color cyan = new Color(0f, 1f, 1f, 1f);
        public static readonly Color white = new Color(1f, 1f, 1f, 1f);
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

        public override string ToString()
        {
            return string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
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

        public static implicit operator Color(Color32 color)
        {
            return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
        }
    }
}
