// Stands in for the Unity engine (not run here): scene objects, their components and the
// messages and coroutines of scripts.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which would wait until its real players run these, scene objects, components
    /// and script messages here are served by PlayerLoop; each frame moves rigidbodies by velocity,
    /// starts and updates scripts, resumes coroutines and removes destroyed objects.
    /// </summary>
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            var source = ((GameObject)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        /// <summary>
        /// Copies the object with its components into the scene, active, as NAME(Clone).
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)");
            foreach (var component in source.components)
            {
                if (component is Transform)
                    continue;
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be passed here, while Unity also destroys components. The flag
        /// stops the object's scripts at once, and PlayerLoop removes the object at the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        public readonly Transform transform;

        /// <summary>
        /// A new object stands in the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        internal bool live => active && !destroyed;

        /// <summary>
        /// Only the flag changes here, while Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity, which calls them during AddComponent;
        /// scripts get only Start, on the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
                if (component is T)
                    return (T)component;
            return null;
        }

        /// <summary>
        /// Calls the method of that name, public or private, on every script of the object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name with no receiver is silently skipped here, while Unity's SendMessage
            // by default logs an error.
            foreach (var component in components.ToArray())
                if (component is MonoBehaviour && live)
                    ((MonoBehaviour)component).Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += translation;
        }
    }

    public enum Space
    {
        World,
    }

    /// <summary>
    /// A body of mass 1 with no gravity and no collision detection: contacts come from the player.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        // One physics step of 0.02 s.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// Runs one of Unity's messages; one that returns IEnumerator runs as a coroutine.
        /// </summary>
        internal void Call(string message, object value)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            var result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            if (result is IEnumerator)
                StartCoroutine((IEnumerator)result);
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.started = false;
            return clone;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal int frame;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield: WaitForSeconds waits in scaled game time, anything else a frame.
        /// </summary>
        internal void Step()
        {
            frame = PlayerLoop.frame;
            if (!routine.MoveNext())
            {
                PlayerLoop.coroutines.Remove(this);
                return;
            }
            var wait = routine.Current as WaitForSeconds;
            resumeAt = PlayerLoop.time + (wait == null ? 0 : wait.seconds);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// One frame of the Unity player: input is set before it; Start of new scripts, Update,
    /// coroutines, OnGUI twice (layout and repaint), then what was destroyed goes.
    /// </summary>
    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static double time;

        internal static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var gameObject in objects.ToArray())
            {
                var body = gameObject.rigidbody;
                if (body != null && gameObject.live)
                    gameObject.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.gameObject.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            }
            Send("Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                // A little slack keeps summed frame times from missing their mark.
                if (coroutine.owner.gameObject.live && coroutine.frame < frame && coroutine.resumeAt <= time + 1e-4)
                    coroutine.Step();
            }
            // Layout, then the touch as a mouse event, then Repaint, as a device sends them.
            var events = new List<EventType> { EventType.Layout };
            if (Input.touchCount > 0)
                events.Add(Input.GetTouch(0).phase == TouchPhase.Began ? EventType.MouseDown : EventType.MouseUp);
            events.Add(EventType.Repaint);
            foreach (var type in events)
            {
                Event.current = new Event { type = type };
                GUI.drawn = new List<string>();
                Send("OnGUI");
            }
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
        }

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.gameObject.live && behaviour.started)
                {
                    GUI.matrix = Matrix4x4.identity;
                    behaviour.Call(message, null);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (var gameObject in objects.ToArray())
                foreach (var component in gameObject.components)
                    if (component is MonoBehaviour)
                        behaviours.Add((MonoBehaviour)component);
            return behaviours;
        }
    }
}
