// Stand-in for Unity's object model: Object, GameObject, Component, Transform, MonoBehaviour,
// ScriptableObject. Instantiate copies deep, Destroy waits for the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// The all list holds every live object, and components join it only once they are attached.
/// Setting destroyed makes an object convert to false and compare equal to null. Destroy only
/// queues the object on EngineLoop's pending list, and DestroyNow does the teardown. Instantiate
/// deep-copies a GameObject tree and remaps references inside it to the copies.
/// </summary>
public class Object
{
    private string _name = "";
    internal bool destroyed;
    internal static readonly List<Object> all = new();

    /// <summary>A component counts once it is on its object.</summary>
    public Object()
    {
        if (this is not Component) all.Add(this);
    }

    public virtual string name { get => _name; set => _name = value; }

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o ? this == o : other is null && !this;
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    public override string ToString() => $"{name} ({GetType().Name})";

    public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, false);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Copy(original, parent, worldPositionStays);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
        T copy = (T)Copy(original, parent, false, false);
        Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
        t.position = position;
        t.rotation = rotation;
        GameObject.Start(t.gameObject);
        return copy;
    }

    public static void Destroy(Object obj)
    {
        if (obj) EngineLoop.pendingDestroy.Add(obj);
    }

    public static void DestroyImmediate(Object obj) => DestroyNow(obj);

    /// <summary>
    /// This does nothing in this stub, which has no scene loads; Unity keeps the marked root object
    /// alive across them.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) { }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object =>
        all.OfType<T>().Where(o => o && (o is not Component c || c.gameObject.activeInHierarchy)).ToArray();

    /// <summary>
    /// Children are torn down before the object's own components. OnDestroy goes to every component
    /// here with no OnDisable first, whereas Unity sends OnDisable to enabled behaviours and
    /// OnDestroy only to objects that were once active.
    /// </summary>
    internal static void DestroyNow(Object obj)
    {
        if (!obj) return;
        switch (obj)
        {
            case GameObject go:
                foreach (Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform._parent?._children.Remove(go.transform);
                break;
            case Component c:
                EngineLoop.Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                break;
            default:
                EngineLoop.Call(obj, "OnDestroy");
                break;
        }
        obj.destroyed = true;
        all.Remove(obj);
    }

    private static Object Copy(Object original, Transform parent, bool worldPositionStays, bool start = true)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        if (original is ScriptableObject)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var so = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            map[original] = so;
            CopyFields(original, so, map);
            so.destroyed = false;
            all.Add(so);
            return so;
        }
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        var objects = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject root = CopyTree(source, objects);
        foreach (var pair in objects.ToList())
            if (pair.Key is Component from and not Transform) CopyFields(from, pair.Value, objects);
        root.name = source.name + "(Clone)";
        Transform rt = root.transform;
        if (parent != null) rt.SetParent(parent, worldPositionStays);
        if (start) GameObject.Start(root);
        return original is GameObject ? root : (Object)objects[original];
    }

    private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
    {
        var go = new GameObject(source.name, source.transform is RectTransform) { _active = source._active, layer = source.layer };
        map[source] = go;
        Transform from = source.transform, to = go.transform;
        map[from] = to;
        to.localPosition = from.localPosition;
        to.localRotation = from.localRotation;
        to.localScale = from.localScale;
        foreach (Component c in source.components)
        {
            if (c is Transform) continue;
            var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
            copy._go = go;
            all.Add(copy);
            go.components.Add(copy);
            map[c] = copy;
        }
        foreach (Transform child in from._children)
        {
            GameObject childCopy = CopyTree(child.gameObject, map);
            childCopy.transform._parent = to;
            to._children.Add(childCopy.transform);
        }
        return go;
    }

    private static readonly HashSet<string> s_engineFields = new() { "_go", "awoken", "destroyed" };

    /// <summary>
    /// Every instance field is copied, private and non-serialized ones included, whereas Unity's
    /// Instantiate carries over only serialized fields. The engine's own bookkeeping fields in
    /// UnityEngine types are skipped, and delegates become null.
    /// </summary>
    private static void CopyFields(object from, object to, Dictionary<object, object> map)
    {
        for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (t.Namespace == "UnityEngine" && s_engineFields.Contains(f.Name)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
    }

    private static object CopyValue(object value, Dictionary<object, object> map)
    {
        switch (value)
        {
            case null: return null;
            case string: return value;
            case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
            case Delegate: return null;
        }
        Type type = value.GetType();
        if (type.IsPrimitive || type.IsEnum) return value;
        if (map.TryGetValue(value, out object done)) return done;
        if (value is Array array)
        {
            Array copy = Array.CreateInstance(type.GetElementType()!, array.Length);
            map[value] = copy;
            for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
            return copy;
        }
        if (value is IList list && type.IsGenericType)
        {
            var copy = (IList)Activator.CreateInstance(type)!;
            map[value] = copy;
            foreach (object item in list) copy.Add(CopyValue(item, map));
            return copy;
        }
        if (!type.IsValueType && (!type.IsSerializable || type.Assembly == typeof(object).Assembly)) return value;
        object clone = RuntimeHelpers.GetUninitializedObject(type);
        if (!type.IsValueType) map[value] = clone;
        for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(clone, CopyValue(f.GetValue(value), map));
        return clone;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool _active = true;
    /// <summary>A prefab (loaded from a bundle or made by the game): never awake, never updated.</summary>
    internal bool template;

    public int layer;
    public Transform transform { get; internal set; }

    public GameObject() : this("New Game Object") { }

    public GameObject(string name) : this(name, false) { }

    internal GameObject(string name, bool rect)
    {
        this.name = name;
        transform = rect ? new RectTransform() : new Transform();
        transform._go = this;
        components.Add(transform);
        all.Add(transform);
    }

    /// <summary>Makes a prefab: an object that stays dormant until it is instantiated.</summary>
    internal static GameObject Template(string name, Transform parent = null)
    {
        var go = new GameObject(name) { template = true };
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public bool activeSelf => _active;
    public bool activeInHierarchy => !IsTemplate && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    internal bool IsTemplate => template || (transform.parent != null && transform.parent.gameObject.IsTemplate);

    /// <summary>
    /// Activating only wakes components that are not yet awake. Neither this nor the enabled setter
    /// sends OnEnable or OnDisable, as Unity would.
    /// </summary>
    public void SetActive(bool value)
    {
        _active = value;
        if (value) Start(this);
    }

    /// <summary>Runs Awake on every component of the tree that is now active and not yet awake.</summary>
    internal static void Start(GameObject go)
    {
        if (!go.activeInHierarchy) return;
        foreach (Component c in go.components.ToArray()) c.Wake();
        foreach (Transform child in go.transform._children.ToArray()) Start(child.gameObject);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (type == typeof(RectTransform) && transform is not RectTransform)
        {
            var rect = new RectTransform { _go = this, _parent = transform._parent };
            all.Add(rect);
            rect._children.AddRange(transform._children);
            foreach (Transform child in rect._children) child._parent = rect;
            int index = transform._parent?._children.IndexOf(transform) ?? -1;
            if (index >= 0) transform._parent._children[index] = rect;
            rect.localPosition = transform.localPosition;
            components[components.IndexOf(transform)] = rect;
            transform.destroyed = true;
            all.Remove(transform);
            transform = rect;
            return rect;
        }
        var component = (Component)Activator.CreateInstance(type)!;
        component._go = this;
        components.Add(component);
        all.Add(component);
        if (activeInHierarchy) component.Wake();
        return component;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var found = new List<T>();
        Collect(this, found, includeInactive);
        return found.ToArray();
    }

    private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
    {
        found.AddRange(go.components.OfType<T>());
        foreach (Transform child in go.transform._children)
            if (includeInactive || child.gameObject._active) Collect(child.gameObject, found, includeInactive);
    }

    /// <summary>
    /// Inactive parents are searched too, whereas Unity's default skips inactive GameObjects.
    /// </summary>
    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parent)
            if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
        return default;
    }
}

public class Component : Object
{
    internal GameObject _go;
    internal bool awoken;

    public GameObject gameObject => _go;
    public Transform transform => _go.transform;
    public override string name { get => _go.name; set => _go.name = value; }

    internal void Wake()
    {
        if (awoken || destroyed) return;
        awoken = true;
        EngineLoop.Call(this, "Awake");
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    internal bool _enabled = true;
    public bool enabled { get => _enabled; set => _enabled = value; }
    public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
}

public class Transform : Component, IEnumerable
{
    internal Transform _parent;
    internal readonly List<Transform> _children = new();

    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get => _parent; set => SetParent(value, true); }
    public Transform root => _parent == null ? this : _parent.root;
    public int childCount => _children.Count;
    public Transform GetChild(int index) => _children[index];
    public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

    public void SetParent(Transform p) => SetParent(p, true);

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == this) return;
        Vector3 pos = position;
        Quaternion rot = rotation;
        _parent?._children.Remove(this);
        _parent = p;
        p?._children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
        if (p != null) GameObject.Start(gameObject);
    }

    public Transform Find(string path)
    {
        Transform t = this;
        foreach (string part in path.Split('/'))
        {
            t = t._children.FirstOrDefault(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }

    public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

    public Vector3 position
    {
        get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
        set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => _parent == null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);
    public Vector3 TransformDirection(Vector3 v) => rotation * v;
    public Vector3 TransformPoint(Vector3 p) => position + TransformVector(p);

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 local = Quaternion.Inverse(rotation) * (p - position);
        Vector3 s = lossyScale;
        return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine(this, routine);
        if (coroutine.Step()) EngineLoop.coroutines.Add(coroutine);
        return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine) => EngineLoop.coroutines.Remove(coroutine);
    public void StopAllCoroutines() => EngineLoop.coroutines.RemoveAll(c => c.owner == this);

    public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Invocation(this, methodName, Time.time + time, -1f));

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        EngineLoop.invokes.Add(new EngineLoop.Invocation(this, methodName, Time.time + time, repeatRate));

    public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.owner == this);
    public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    public bool IsInvoking(string methodName) => EngineLoop.invokes.Any(i => i.owner == this && i.method == methodName);
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type)
    {
        var instance = (ScriptableObject)Activator.CreateInstance(type)!;
        EngineLoop.Call(instance, "Awake");
        return instance;
    }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    private readonly IEnumerator routine;
    private float waitUntil;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
    internal bool Step()
    {
        if (Time.time < waitUntil) return true;
        // A routine stops only when it finishes or when its owner is destroyed; Unity also stops
        // it when the GameObject is deactivated.
        if (!owner || !routine.MoveNext()) return false;
        // Any other yielded value, including a Coroutine or a nested IEnumerator, just resumes on
        // the next frame, whereas Unity waits for a nested coroutine to finish.
        if (routine.Current is WaitForSeconds wait) waitUntil = Time.time + wait.seconds;
        return true;
    }
}
