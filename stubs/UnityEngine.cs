// A plain stand-in for the Unity engine: what src/ and example/ call, and one frame loop (World.Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    static float Wrap(float a) => (a % 360 + 360) % 360;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
}

public class Object
{
    public string name;

    /// <summary>
    /// Copies only the original's own components, shallowly and without its Transform, so unlike
    /// Unity children, position and rotation are not copied.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent = null) {
        var copy = new GameObject(original.name);
        copy.transform.parent = parent;
        foreach (var c in original.components.Skip(1)) copy.AddComponent((Component)c.MemberwiseClone());
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => obj.destroyTime = Time.time + t;
}

public class GameObject : Object
{
    public string tag;
    public readonly List<Component> components = new();
    public readonly Transform transform;
    internal float? destroyTime;
    internal bool outOfView;

    public GameObject(string name, bool inScene = true) {
        this.name = name;
        transform = AddComponent(new Transform());
        if (inScene) World.objects.Add(this);
    }

    public static GameObject Find(string name) => World.objects.Find(o => o.name == name);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>(T component) where T : Component {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() =>
        World.objects.Where(o => World.Under(o.transform, transform)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Transform parent;
    public Quaternion rotation;
    Vector3 local;

    public Vector3 position {
        // Adds the parent's position alone, ignoring its rotation and scale, unlike Unity.
        get => parent == null ? local : parent.position + local;
        set => local = parent == null ? value : value - parent.position;
    }

    // Turned about the up axis only.
    public Vector3 forward {
        get {
            float yaw = rotation.eulerAngles.y * MathF.PI / 180;
            return new Vector3(MathF.Sin(yaw), 0, MathF.Cos(yaw));
        }
    }

    public void Rotate(float x, float y, float z) {
        var e = rotation.eulerAngles;
        rotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
    public bool isActiveAndEnabled => enabled && World.objects.Contains(gameObject);
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    internal object Call(string method, object value = null) {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }

    public void StartCoroutine(string methodName, object value = null) => World.Run(this, (IEnumerator)Call(methodName, value));
    public void StopAllCoroutines() => World.routines.RemoveAll(r => r.Item1 == this);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    /// <summary>
    /// Does nothing here, unlike Unity, where torque spins the body.
    /// </summary>
    public void AddTorque(Vector3 torque) { }
}

// Every collider is a sphere.
public class Collider : Behaviour
{
    public bool isTrigger;
    public float radius = 0.5f;
}

public class CapsuleCollider : Collider { }

public class Collision { public GameObject gameObject; }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine(clip.name);
}

public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

public static class Time { public static float time; }

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Input
{
    public static HashSet<string> heldAxes = new();
    public static bool anyKeyDown;
    public static float GetAxis(string axisName) => heldAxes.Contains(axisName) ? 1 : 0;
}

public static class World
{
    public static readonly List<GameObject> objects = new();
    public static string sceneToLoad;
    internal static readonly List<(MonoBehaviour, IEnumerator, float)> routines = new();
    static readonly HashSet<(Collider, Collider)> touching = new();

    internal static bool Under(Transform t, Transform ancestor) => t != null && (t == ancestor || Under(t.parent, ancestor));

    internal static void Run(MonoBehaviour owner, IEnumerator routine) {
        // A routine started from Start or Update that yields anything but WaitForSeconds resumes
        // in the same Step, unlike Unity, where null waits a frame.
        if (routine.MoveNext()) routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

    static void Send(GameObject target, string message, object value = null) {
        foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) script.Call(message, value);
    }

    static void Touch(Collider self, Collider other) {
        if (self.isTrigger || other.isTrigger) {
            Send(self.gameObject, "OnTriggerEnter", other);
        } else {
            Send(self.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }

    public static void Step(float deltaTime) {
        Time.time += deltaTime;
        foreach (var s in All<MonoBehaviour>().Where(s => s.enabled && !s.started)) {
            s.started = true;
            s.Call("Start");
        }
        foreach (var s in All<MonoBehaviour>().Where(s => s.isActiveAndEnabled)) s.Call("Update");
        // Bodies move only by their velocity: no gravity, drag or collision response, unlike
        // Unity.
        foreach (var body in All<Rigidbody>()) body.transform.position += body.velocity * deltaTime;
        foreach (var agent in All<NavMeshAgent>().Where(a => a.isActiveAndEnabled && !a.isStopped)) {
            var way = agent.destination - agent.transform.position;
            agent.transform.position += way * MathF.Min(1, agent.speed * deltaTime / way.magnitude);
        }
        var colliders = All<Collider>().Where(c => c.isActiveAndEnabled).ToList();
        for (int i = 0; i < colliders.Count; i++) {
            for (int j = i + 1; j < colliders.Count; j++) {
                Collider a = colliders[i], b = colliders[j];
                // Only enter messages are sent, once per pair until they move apart; Unity also
                // sends stay and exit messages.
                if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) {
                    touching.Remove((a, b));
                } else if (touching.Add((a, b))) {
                    Touch(a, b);
                    Touch(b, a);
                }
            }
        }
        routines.RemoveAll(r => !objects.Contains(r.Item1.gameObject));
        foreach (var r in routines.Where(r => Time.time >= r.Item3).ToList()) {
            routines.Remove(r);
            Run(r.Item1, r.Item2);
        }
        // Sent once when an object is over 100 units from the origin, not by any camera as in
        // Unity.
        foreach (var o in objects.Where(o => !o.outOfView && o.transform.position.magnitude > 100).ToList()) {
            o.outOfView = true;
            Send(o, "OnBecameInvisible");
        }
        foreach (var o in objects.Where(o => Time.time >= o.destroyTime).ToList()) {
            objects.RemoveAll(c => Under(c.transform, o.transform));
        }
    }
}
