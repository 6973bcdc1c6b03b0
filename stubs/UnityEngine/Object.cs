/*
 * Engine stand-in, not the engine: objects, components and messages as the game's scripts call
 * them. A destroyed object equals null; Instantiate clones a hierarchy and points references inside
 * it at the clones; SendMessage calls the named method on every script of an object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute {
    }

    public class Object {
        string objectName = "";
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var component = original as Component;
            var root = component != null ? component.gameObject : (GameObject)original;
            var clones = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(root, null, clones);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var clone in clones.Values) {
                if (clone is GameObject || clone is Transform) continue;
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var value = field.GetValue(clone) as Object;
                        Object target;
                        if (value != null && clones.TryGetValue(value, out target)) field.SetValue(clone, target);
                    }
            }
            return component != null ? clones[component] : copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> clones) {
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            var transform = copy.transform;
            transform.parent = parent;
            transform.localPosition = original.transform.localPosition;
            transform.localRotation = original.transform.localRotation;
            transform.localScale = original.transform.localScale;
            clones[original] = copy;
            clones[original.transform] = transform;
            foreach (var component in original.components) {
                if (component is Transform) continue;
                // The component copy is shallow: every field keeps its value, and arrays and lists
                // end up shared by original and clone. Unity builds the clone through
                // serialization, so its arrays and lists are copies.
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                var script = clone as MonoBehaviour;
                if (script != null) script.awoken = script.started = false;
                copy.components.Add(clone);
                clones[component] = clone;
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, transform, clones);
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t) {
            if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal void DestroyNow() {
            if (destroyed) return;
            destroyed = true;
            var go = this as GameObject;
            var component = this as Component;
            if (go != null) {
                Engine.objects.Remove(go);
                go.transform.parent = null;
                foreach (var child in go.transform.children.ToArray()) child.gameObject.DestroyNow();
                foreach (var c in go.components) c.destroyed = true;
            } else if (component != null) {
                if (component is Transform) component.gameObject.DestroyNow();
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target) {
            var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.keep = true;
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool prefab;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        internal bool live {
            get {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.destroyed || !t.gameObject.active || t.gameObject.prefab) return false;
                return true;
            }
        }

        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
        public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

        public Component AddComponent(Type componentType) {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public void SetActiveRecursively(bool state) {
            active = state;
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>
        /// A tag that no live object carries gives null, including a tag that is not defined at
        /// all, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) {
            return Engine.objects.Find(o => o.tag == tag && o.live);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.objects.FindAll(o => o.tag == tag && o.live).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
        public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
        public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public Component[] GetComponentsInChildren(Type type) {
            var found = new List<Component>();
            Collect(transform, type, found);
            return found.ToArray();
        }

        static void Collect(Transform t, Type type, List<Component> found) {
            if (!t.gameObject.active) return;
            found.AddRange(t.gameObject.components.FindAll(c => type.IsInstanceOfType(c)));
            foreach (var child in t.children) Collect(child, type, found);
        }

        public void SendMessage(string methodName, SendMessageOptions options) {
            if (!Send(gameObject, methodName, null) && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            var received = false;
            for (var t = transform; t != null; t = t.parent) received |= Send(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        void NoReceiver(string methodName) {
            Console.WriteLine("SendMessage " + methodName + " has no receiver! (" + gameObject.name + ")");
        }

        static bool Send(GameObject target, string methodName, object value) {
            var received = false;
            foreach (var script in target.components.ToArray()) {
                if (!(script is MonoBehaviour)) continue;
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                received = true;
                var parameters = method.GetParameters();
                var args = new object[parameters.Length];
                if (parameters.Length == 1 && value is IConvertible && parameters[0].ParameterType.IsPrimitive)
                    args[0] = Convert.ChangeType(value, parameters[0].ParameterType);
                else if (parameters.Length == 1)
                    args[0] = value;
                Engine.Call(script, method, args);
            }
            return received;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine_Auto(IEnumerator routine) {
            if (Engine.Resume(this, routine)) Engine.coroutines.Add(new Engine.Coroutine { owner = this, routine = routine, frame = Engine.frame });
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent {
            get { return parentTransform; }
            // Changing the parent keeps the local position, rotation and scale, so the world
            // position moves with the new parent. Unity's parent setter keeps the world position
            // instead. Make and Clone set the parent first and the local values after it.
            set {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position {
            // Parent scale is left out: the world position is the parent's position plus its
            // rotation applied to localPosition. Unity also scales by the parent's scale, so a
            // child at local x 1 under a parent scaled 2 sits 1 unit out here but 2 units out in
            // Unity.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 axis, float angle) {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public Transform GetChild(int index) { return children[index]; }
        public int GetChildCount() { return children.Count; }
    }
}
