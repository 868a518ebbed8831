// A plain stand-in for the Unity engine's frame loop: each Step plays one frame of 0.02 s, with no physics
// beyond moving rigid bodies and telling sphere colliders' objects when they first meet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine;

internal static class Engine
{
    internal static List<GameObject> objects = new();
    static List<(float due, MonoBehaviour owner, Action act)> timers = new();
    static HashSet<(Collider, Collider)> touching = new();
    static float time;

    internal static void Later(float delay, MonoBehaviour owner, Action act) => timers.Add((time + delay, owner, act));

    // The engine finds the scripts' messages by name, private ones too.
    internal static void Call(MonoBehaviour b, string name, params object[] args) =>
        b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

    static void Tell(Collider self, Collider other, bool trigger)
    {
        object contact = trigger ? other : new Collision { gameObject = other.gameObject };
        foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            Call(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", contact);
    }

    internal static void Remove(GameObject o)
    {
        foreach (var child in objects.Where(c => c.transform.parent == o.transform).ToList()) Remove(child);
        o.destroyed = true;
        objects.Remove(o);
    }

    internal static void Step()
    {
        if (SceneManager.next >= 0)
        {
            // Unity destroys the old scene's objects; here they are only dropped from the list and
            // not marked destroyed, and every pending Invoke and Destroy timer is dropped too.
            objects.Clear();
            timers.Clear();
            SceneManager.active = SceneManager.next;
            SceneManager.next = -1;
            SceneManager.scenes[SceneManager.active]();
        }
        time += Time.fixedDeltaTime;
        var all = objects.ToList();
        var behaviours = all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
        foreach (var b in behaviours) Call(b, "FixedUpdate");

        foreach (var r in all.SelectMany(o => o.components.OfType<Rigidbody>()))
        {
            if (r.useGravity) r.velocity.y -= 9.81f * Time.fixedDeltaTime;
            r.transform.position += r.velocity * Time.fixedDeltaTime;
            float angle = r.spin.magnitude * Time.fixedDeltaTime;
            if (angle > 0) r.transform.rotation = new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(r.spin.n), angle) * r.transform.rotation.q);
        }

        HashSet<(Collider, Collider)> now = new();
        var colliders = all.SelectMany(o => o.components.OfType<Collider>()).ToList();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius
                    && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Tell(a, b, a.isTrigger || b.isTrigger);
                    Tell(b, a, a.isTrigger || b.isTrigger);
                }
            }
        touching = now;

        foreach (var b in behaviours) Call(b, "Update");

        foreach (var t in timers.Where(t => t.due <= time + 0.001f).ToList())
        {
            timers.Remove(t);
            if (t.owner == null || !t.owner.gameObject.destroyed) t.act();
        }
        Input.keys.Clear();
        Input.mouseX = 0;
        Input.click = false;
    }
}
