// Stand-in for the Unity engine (not Unity's code): time, input with setters for the host and tests, the log, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time => (float)Engine.now;
    /// <summary>
    /// Same clock as time here; Unity's timeSinceLevelLoad restarts from zero when a scene loads.
    /// </summary>
    public static float timeSinceLevelLoad => (float)Engine.now;
}

public enum KeyCode
{
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    RightControl = 305, LeftControl = 306,
    Mouse0 = 323
}

// A key or button set down reads "down" during the next frame only, "held" until released.
public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static Vector3 mousePosition { get; private set; }
    public static Vector2 mouseScrollDelta { get; private set; }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    /// <summary>
    /// Returns the value last set, unsmoothed; Unity smooths key-driven axes by the Input Manager's
    /// gravity and sensitivity.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

    public static void SetKey(KeyCode key, bool pressed) { if (!pressed) held.Remove(key); else if (held.Add(key)) down.Add(key); }
    public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static void SetMousePosition(Vector3 position) => mousePosition = position;
    public static void SetScroll(float y) => mouseScrollDelta = new Vector2(0, y);

    internal static void EndFrame() { down.Clear(); mouseScrollDelta = default; }
    internal static void Reset() { held.Clear(); axes.Clear(); mousePosition = default; EndFrame(); }
}

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine(message);
    public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
    /// <summary>
    /// Draws nothing here; Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute { internal readonly Type[] types; public RequireComponent(params Type[] types) { this.types = types; } }
[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
[AttributeUsage(AttributeTargets.Class)] public sealed class DefaultExecutionOrder : Attribute { public readonly int order; public DefaultExecutionOrder(int order) { this.order = order; } }
