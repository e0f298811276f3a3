// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour. The hierarchy, activation, components and
// Instantiate/Destroy are real; the frame loop that drives them is in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string objectName = "";
        internal bool destroyed;
        internal bool isBlank;

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.objectName : objectName; }
            set { Component c = this as Component; if (c != null) c.gameObject.objectName = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Only the short type name is used here, e.g. "Cube (GameObject)"; Unity prints the full
        /// type name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null) return Runtime.CloneAsset(original);
            var map = new Dictionary<object, object>();
            GameObject copy = Runtime.CloneTree(src, map);
            copy.objectName = src.objectName + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Runtime.AddToScene(copy);
            // The code names its particle explosions so; spent, they destroy themselves.
            if (src.isBlank && src.objectName.IndexOf("explosion", StringComparison.OrdinalIgnoreCase) >= 0) Runtime.Spend(copy);
            return comp != null ? (Object)map[comp] : copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Runtime.ScheduleDestroy(obj, t);
        }

        public static Object[] FindObjectsOfType(Type t)
        {
            var found = new List<Object>();
            foreach (GameObject go in Runtime.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (t.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            var typed = (Object[])Array.CreateInstance(t, found.Count);
            found.CopyTo(typed);
            return typed;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool active = true;
        internal bool isAsset;
        /// A blank made to carry a script for a field stands for a scene object: its children are
        /// only those that the scripts give it.
        internal bool carriesField;
        /// Part of a prefab or of a copy of one: a blank made for its script field is its own
        /// child, copied, run and destroyed with it (Blank.For).
        internal bool prefabPart;
        internal bool inScene;
        internal string tag = "Untagged";
        internal int layer;
        internal Dictionary<Type, Component> blankAnswers;
        internal readonly List<GameObject> owned = new List<GameObject>();
        internal GameObject ownedBy;

        internal void Own(GameObject o) { owned.Add(o); o.ownedBy = this; }

        public GameObject(string name) : this(name, false) { Runtime.AddToScene(this); }

        internal GameObject(string name, bool blank)
        {
            objectName = name;
            isBlank = blank;
            transformComponent = new Transform();
            transformComponent.owner = this;
            components.Add(transformComponent);
        }

        public Transform transform { get { return transformComponent; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = transformComponent.parentTransform;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (inScene && was != now) Runtime.ActivationChanged(this, now);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // An ordinary object that lacks the type gives null, as in Unity; the steps below
            // apply only to blanks, which Unity has no counterpart for.
            if (!isBlank || !typeof(Component).IsAssignableFrom(type)) return null;
            // A prefab's object that carries its scripts has no other: asked for one (as a contact
            // asks what the other side is), it answers null, as the engine does.
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && Blank.OfPrefab(this) && components.Exists(c => c is MonoBehaviour && !c.destroyed)) return null;
            // A blank answers with a new component of the type it lacks, the same one each time.
            if (blankAnswers == null) blankAnswers = new Dictionary<Type, Component>();
            Component answer;
            if (blankAnswers.TryGetValue(type, out answer) && !answer.destroyed) return answer;
            answer = AddComponentInternal(Runtime.Concrete(type));
            blankAnswers[type] = answer;
            return answer;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component AddComponent(Type t) { return AddComponentInternal(t); }

        internal Component AddComponentInternal(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.owner = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour) Runtime.scripts.Add((MonoBehaviour)c);
            if (isBlank) Blank.Fill(c);
            if (isBlank && Blank.OfPrefab(this)) Blank.ContactCollider(this, t);
            if (inScene) Runtime.ComponentAdded(c);
            return c;
        }

        internal Component FindInChildren(Type t, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && inScene) return null;
            foreach (Component c in components)
                if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            foreach (Transform child in transformComponent.children.ToArray())
            {
                Component found = child.gameObject.FindInChildren(t, includeInactive);
                if (found != null) return found;
            }
            return null;
        }

        internal void CollectInChildren(Type t, List<Component> into)
        {
            foreach (Component c in components)
                if (t.IsInstanceOfType(c) && !c.destroyed) into.Add(c);
            foreach (Transform child in transformComponent.children)
                child.gameObject.CollectInChildren(t, into);
        }

        public Component[] GetComponentsInChildren(Type t)
        {
            var list = new List<Component>();
            CollectInChildren(t, list);
            // A blank that holds no such script answers as GetComponent does, with its own (the
            // engine's answer includes the object itself): a script that destroys its object takes it.
            Component own = list.Count == 0 && isBlank && !carriesField && typeof(MonoBehaviour).IsAssignableFrom(t) ? GetComponent(t) : null;
            if (own != null) list.Add(own);
            var arr = (Component[])Array.CreateInstance(t, list.Count);
            list.CopyTo(arr);
            return arr;
        }

        public static GameObject Find(string name) { return Runtime.FindGameObject(name); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transformComponent; } }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        /// A blank that holds none answers with a new blank child carrying it, as a prefab holds the
        /// part that the code looks for below its root.
        public Component GetComponentInChildren(Type t)
        {
            Component c = owner.FindInChildren(t, false);
            return c ?? (owner.isBlank && !owner.carriesField ? Runtime.NewBlank(t.Name, transform).GetComponent(t) : null);
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }
        /// <summary>
        /// Any string is compared as given here; Unity reports an error when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public bool CompareTag(string tag) { return owner.tag == tag; }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner != null && owner.inScene) Runtime.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Runtime.FindMethod(GetType(), methodName, 1);
            return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, new[] { value }));
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal object waitingFor;
        internal double resumeAt;
        internal int lastStep;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class Transform : Component, IEnumerable
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = parentTransform == null ? w : parentTransform.InverseTransformPoint(w);
            return Vector3.Divide(Quaternion.Inverse(localRot) * (v - localPos), localScl);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Mul(parentTransform.rotation, localRot); }
            set { localRot = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

        public Transform parent
        {
            get
            {
                // A blank asks for its parent and gets a new blank one, the same one each time.
                if (parentTransform == null && owner.isBlank && owner.inScene && !destroyed)
                {
                    var p = Runtime.NewBlank(owner.objectName + " parent", null);
                    SetParent(p.transform);
                }
                return parentTransform;
            }
            set { SetParent(value); }
        }

        internal void SetParent(Transform p)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scl = lossyScale;
            bool was = owner.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
            localScl = p == null ? scl : Vector3.Divide(scl, p.lossyScale);
            if (p != null && p.owner.inScene && !owner.inScene) Runtime.AddToScene(owner);
            bool now = owner.activeInHierarchy;
            if (owner.inScene && was != now) Runtime.ActivationChanged(owner, now);
        }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }

        public Transform GetChild(int index)
        {
            while (owner.isBlank && children.Count <= index)
                Runtime.NewBlank("child " + children.Count, this);
            // An index past the last child of an object that is not a blank throws the list's
            // ArgumentOutOfRangeException here, where Unity throws a UnityException saying the
            // transform child is out of bounds.
            return children[index];
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.owner.objectName == part && !c.destroyed) { next = c; break; }
                if (next == null && t.owner.isBlank) next = Runtime.NewBlank(part, t).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// The loop runs over a copy of the child list taken at this call, so children added or
        /// removed while looping do not change the pass; Unity's enumerator reads the live child
        /// list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void Translate(Vector3 t) { position = position + rotation * t; }
        public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRot = Quaternion.Mul(localRot, Quaternion.Euler(x, y, z));
            else rotation = Quaternion.Mul(Quaternion.Euler(x, y, z), rotation);
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
    }
}
