// Stand-in for Unity's player loop, run by the host one frame at a time: Time, Input, FixedUpdate,
// Update, coroutines, invokes, calls queued for the main thread, then pending destroys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

/// <summary>
/// MonoBehaviour and the Object stubs fill the coroutine, invoke and pending-destroy lists, and
/// Step drains them. Call finds message methods by reflection and caches the result per type and
/// name, including a missing method.
/// </summary>
public static class EngineLoop
{
    internal sealed record Invocation(MonoBehaviour owner, string method, float due, float repeat)
    {
        public float due { get; set; } = due;
    }

    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<Invocation> invokes = new();
    internal static readonly List<Object> pendingDestroy = new();
    private static readonly ConcurrentQueue<Action> s_posted = new();
    private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new();
    private static int s_mainThread = Environment.CurrentManagedThreadId;

    public static bool IsMainThread => Environment.CurrentManagedThreadId == s_mainThread;

    /// <summary>Queues an action for the main thread; it runs during the next frame.</summary>
    public static void Post(Action action) => s_posted.Enqueue(action);

    /// <summary>The key is down for the next frame.</summary>
    public static void Press(KeyCode key) => Input.pressed.Add(key);

    /// <summary>Runs one frame.</summary>
    public static void Step()
    {
        s_mainThread = Environment.CurrentManagedThreadId;
        // Every frame lasts exactly fixedDeltaTime and FixedUpdate runs once per frame, whereas
        // Unity's frame time varies and it may run FixedUpdate zero or several times in a frame.
        Time.time += Time.fixedDeltaTime;
        Time.frameCount++;
        Time.deltaTime = Time.fixedDeltaTime;
        Input.down = new HashSet<KeyCode>(Input.pressed);
        Input.pressed.Clear();

        foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "FixedUpdate");
        foreach (Rigidbody body in Object.all.OfType<Rigidbody>().Where(r => r && r.gameObject.activeInHierarchy).ToList()) body.Step(Time.fixedDeltaTime);
        foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "Update");

        foreach (Coroutine c in coroutines.ToList())
            if (!c.Step()) coroutines.Remove(c);

        foreach (Invocation i in invokes.ToList())
        {
            if (!i.owner) { invokes.Remove(i); continue; }
            if (Time.time < i.due || !i.owner.isActiveAndEnabled) continue;
            if (i.repeat < 0) invokes.Remove(i);
            else i.due += i.repeat;
            Call(i.owner, i.method);
        }

        while (s_posted.TryDequeue(out Action action)) action();
        Input.down.Clear();
        FlushDestroys();
    }

    /// <summary>Destroys every object, as when the game quits, so that each OnDestroy runs.</summary>
    public static void Shutdown()
    {
        foreach (GameObject go in Object.all.OfType<GameObject>().Where(g => g && g.transform.parent == null).ToList()) Object.DestroyNow(go);
        foreach (Object o in Object.all.ToList()) Object.DestroyNow(o);
    }

    internal static void FlushDestroys()
    {
        List<Object> list = pendingDestroy.ToList();
        pendingDestroy.Clear();
        foreach (Object o in list) Object.DestroyNow(o);
    }

    private static List<T> Live<T>() where T : Behaviour =>
        Object.all.OfType<T>().Where(b => b && b.awoken && b.isActiveAndEnabled).ToList();

    /// <summary>Calls a message method such as Awake or Update, whatever its visibility.</summary>
    internal static object Call(object target, string method, params object[] args)
    {
        Type type = target.GetType();
        if (!s_methods.TryGetValue((type, method), out MethodInfo m))
        {
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            s_methods[(type, method)] = m;
        }
        if (m == null) return null;
        try
        {
            return m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException!).Throw();
            throw;
        }
    }
}

public static class Time
{
    public static float time;
    public static float deltaTime;
    public static float fixedDeltaTime = 0.02f;
    public static int frameCount;
    public static float fixedTime => time;
    public static float unscaledTime => time;
}

public static class Input
{
    internal static readonly HashSet<KeyCode> pressed = new();
    internal static HashSet<KeyCode> down = new();

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Warnings and errors print just like Log, to the console, with no severity or stack trace.
    /// </summary>
    public static void LogWarning(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine(message);
}
