// Stand-in for the Unity engine (Unity can't run here): only the members that the game's scripts,
// the example host and the tests call. It keeps the engine behaviour that the game logic rests on:
// object lifecycle, coroutines, Invoke, Instantiate, Find and scenes. Nothing is drawn or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Object
    {
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied here: passing a component throws InvalidCastException,
        /// while Unity copies the component's whole object and returns the copy's component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Destruction takes effect at once here, while Unity destroys at the end of the current
        /// frame. OnDestroy is never called, and a destroyed component stays in its object's list,
        /// only marked as destroyed.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) Engine.DestroyTree(go);
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Components on objects active in the loaded scene, enabled or not; prefabs are not in it.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                if (activeInHierarchy) behaviour.Wake();
            }
            return component;
        }

        /// <summary>
        /// Only an exact name matches here; Unity also reads a name that holds '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // Setting the parent keeps the world pose, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    if (value) behaviour.Wake();
                    else behaviour.Disable();
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until;

        // Runs to the next yield; false when the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            frame = Engine.frame;
            // Any yield other than WaitForSeconds waits one frame. Unity would wait for a yielded
            // Coroutine to finish, which this stub does not do.
            until = Engine.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.onEnableCalled = false;
            return copy;
        }

        internal void Wake()
        {
            if (Engine.settingUp) return;
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !onEnableCalled && gameObject.activeInHierarchy && !destroyed)
            {
                onEnableCalled = true;
                Call("OnEnable");
            }
        }

        internal void Disable()
        {
            if (!onEnableCalled) return;
            onEnableCalled = false;
            Call("OnDisable");
        }

        // Calls a message method, private or public, as the engine does; an exception is logged.
        internal void Call(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!Engine.methods.TryGetValue(key, out MethodInfo info))
                Engine.methods[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// A coroutine starts here even on an inactive object, while Unity refuses to start it and
        /// logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.routine == routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    /// <summary>
    /// The host's side of the stand-in, which the engine's player, scenes and physics do in Unity:
    /// registers scenes and Resources, runs frames and delivers trigger messages.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static AsyncOperation loading;
        internal static bool settingUp;
        internal static int frame;
        internal static double now;

        /// <summary>Registers the code that sets up the scene with this build index.</summary>
        public static void Scene(int index, Action setup) => scenes[index] = setup;

        /// <summary>Registers a Resources asset; a GameObject becomes a prefab, out of the scene.</summary>
        public static void Resource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject prefab) Unlist(prefab);
        }

        /// <summary>Takes an object out of the scene: a prefab that only Instantiate copies.</summary>
        public static void Unlist(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) Unlist(child.gameObject);
        }

        /// <summary>Delivers a physics message (OnTriggerEnter, OnTriggerExit) to an object's scripts.</summary>
        public static void Trigger(GameObject target, string message, Collider other)
        {
            if (!target.activeInHierarchy) return;
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(message, other);
        }

        /// <summary>Runs one frame of the given length: loading, Start, Update, coroutines, Invokes.</summary>
        public static void Frame(float seconds)
        {
            // Only Start, Update, coroutines and Invokes run here. FixedUpdate, LateUpdate and
            // physics never come, unlike Unity, so trigger messages arrive only through Trigger.
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            if (loading != null) loading.Step();
            var running = behaviours.ToArray();
            foreach (var b in running.Where(Runs).Where(b => !b.started).ToArray())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in running.Where(b => b.started)) if (Runs(b)) b.Call("Update");
            foreach (var c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || c.frame >= frame || now < c.until) continue;
                if (!c.Step()) coroutines.Remove(c);
            }
            foreach (var call in invokes.Where(i => i.at <= now).ToArray())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) call.owner.Call(call.method);
            }
        }

        static bool Runs(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void Load(int index)
        {
            foreach (var root in objects.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(root);
            settingUp = true;
            scenes[index]();
            settingUp = false;
            foreach (var root in objects.Where(g => g.transform.parent == null).ToArray()) Activate(root);
        }

        // Awake, then OnEnable, for each script on an object that has just become active.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray()) behaviour.Wake();
            foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        // OnDisable for each enabled script; the object's coroutines end.
        internal static void Deactivate(GameObject go)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>())
            {
                behaviour.Disable();
                coroutines.RemoveAll(c => c.owner == (object)behaviour);
            }
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.parent = null;
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var component in go.components) component.destroyed = true;
            behaviours.RemoveAll(b => b.gameObject == (object)go);
            invokes.RemoveAll(i => i.owner.gameObject == (object)go);
            foreach (var child in go.transform.children.ToArray()) Forget(child.gameObject);
        }

        // Copies an object with its children and components; references inside the copy point at
        // the copies. The copy is named "name(Clone)" and wakes at once.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.name = original.name + "(Clone)";
            // Every field is copied shallowly, private ones too, and only fields holding an Object
            // or an Object array are pointed at the copies. Unity copies only serialized fields
            // and also remaps references held in lists.
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(component, Remap(field.GetValue(component), map));
            Activate(copy);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                var c = component.Copy();
                c.gameObject = copy;
                copy.components.Add(c);
                map[component] = c;
                if (c is MonoBehaviour behaviour) behaviours.Add(behaviour);
            }
            foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
