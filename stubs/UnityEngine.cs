// A plain stand-in for the Unity engine: only the members that src/ calls, with real vector and rotation
// math (on System.Numerics), real timing of Invoke and Destroy, rigid bodies and input set by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 n => new(x, y, z);
    public float magnitude => n.Length();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.n - b.n);
    public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
    }

    // Turns the direction and blends the length; t is clamped to 0..1.
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        float la = a.magnitude, lb = b.magnitude;
        float angle = la * lb == 0 ? 0 : MathF.Acos(Math.Clamp(N.Vector3.Dot(a.n, b.n) / (la * lb), -1, 1));
        if (MathF.Sin(angle) < 1e-5f) return a + (b - a) * t;
        N.Vector3 dir = (a.n / la * MathF.Sin((1 - t) * angle) + b.n / lb * MathF.Sin(t * angle)) / MathF.Sin(angle);
        return new(dir * (la + (lb - la) * t));
    }
}

public struct Quaternion
{
    internal const float Rad = MathF.PI / 180;
    internal N.Quaternion q;
    internal Quaternion(N.Quaternion q) { this.q = q; }

    // Turns about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = 2 * MathF.Acos(MathF.Min(MathF.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) / Rad;
        return angle == 0 ? to : new(N.Quaternion.Slerp(from.q, to.q, MathF.Min(1, maxDegreesDelta / angle)));
    }

    static float Degrees(float radians) => (radians / Rad + 360) % 360;

    // In 0..360, undoing Euler.
    public Vector3 eulerAngles => new(Degrees(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
        Degrees(MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
        Degrees(MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
}

public class Object
{
    /// <summary>
    /// Only GameObjects can be destroyed here: a Component fails the cast when the timer runs,
    /// whereas Unity removes just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.Later(t, null, () => Engine.Remove((GameObject)obj));

    // Copies the original's components and their field values, as a prefab is copied.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Skip(1) leaves out the Transform the constructor made; unlike Unity, children are not
        // copied, and fields that point at the original's parts are not redirected to the copy.
        foreach (Component c in original.components.Skip(1))
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    /// <summary>
    /// tag starts as null here, where Unity's default is "Untagged".
    /// </summary>
    public string name, tag;
    public Transform transform;
    internal List<Component> components = new();
    internal bool destroyed;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    /// <summary>
    /// A tag that is not defined gives null here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    /// <summary>
    /// A plain field: setting it keeps localPosition, so the world position moves, while Unity's
    /// parent setter keeps the world position.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = new(N.Quaternion.Identity);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + new Vector3(N.Vector3.Transform(localPosition.n, parent.rotation.q));
        set => localPosition = parent == null ? value : new(N.Vector3.Transform((value - parent.position).n, N.Quaternion.Inverse(parent.rotation.q)));
    }
    public Quaternion rotation
    {
        get => parent == null ? localRotation : new(parent.rotation.q * localRotation.q);
        set => localRotation = parent == null ? value : new(N.Quaternion.Inverse(parent.rotation.q) * value.q);
    }
    public Vector3 forward => new(N.Vector3.Transform(N.Vector3.UnitZ, rotation.q));

    public void LookAt(Transform target)
    {
        Vector3 d = target.position - position;
        rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Quaternion.Rad, MathF.Atan2(d.x, d.z) / Quaternion.Rad, 0);
    }
    public void Rotate(Vector3 eulers) => rotation = new(rotation.q * Quaternion.Euler(eulers.x, eulers.y, eulers.z).q);
}

public class MonoBehaviour : Component
{
    internal bool started;
    public static void print(object message) => Console.WriteLine(message);
    public void Invoke(string methodName, float time) => Engine.Later(time, this, () => Engine.Call(this, methodName));
}

// A sphere; the host sets its radius and whether it is a trigger.
public class Collider : Component
{
    internal float radius = 0.5f;
    internal bool isTrigger;
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}

// Mass 1: a force or torque acts over one fixed step.
public class Rigidbody : Component
{
    public bool useGravity = true;
    internal Vector3 velocity, spin;
    public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    public void AddTorque(float x, float y, float z) => spin += new Vector3(x, y, z) * Time.fixedDeltaTime;
}

// No speaker here: it marks the source playing and says so.
public class AudioSource : Component
{
    internal bool playing;
    public void Play()
    {
        playing = true;
        Console.WriteLine(gameObject.name + " plays its sound");
    }
}

public enum KeyCode { O, R, I, Escape }

// The host sets what is pressed, clicked or moved for one frame.
public static class Input
{
    internal static HashSet<KeyCode> keys = new();
    internal static float mouseX;
    internal static bool click;
    /// <summary>
    /// Unity throws for an axis that is not set up; here any other name gives 0.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static bool GetMouseButtonDown(int button) => button == 0 && click;
}

// One frame is one fixed step.
public static class Time
{
    public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    internal static bool quit;
    public static void Quit() => quit = true;
}

public static class Random
{
    static readonly System.Random random = new();
    /// <summary>
    /// Unity's float Range can return max; NextDouble never reaches 1, so here it cannot.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}
