// Stand-in for the Unity engine (not rebuilt): the members the scripts call, a frame step for the host, plain 2D physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
/// <summary>
/// Truth here is only a null check, whereas Unity also treats destroyed objects as false.
/// </summary>
public class Object { public string name; public static implicit operator bool(Object o) => o != null; }

public class GameObject : Object {
  public static List<GameObject> all = new();
  public List<Component> components = new();
  public string tag;
  public int layer;
  public Transform transform;
  public GameObject(string name) { this.name = name; all.Add(this); transform = AddComponent<Transform>(); }
  /// <summary>
  /// Returns the first object of that name, active or not, with no path lookup, unlike Unity's
  /// Find.
  /// </summary>
  public static GameObject Find(string name) => all.Find(g => g.name == name);
  public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); Engine.Call(c, "Awake"); return c; }
  public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
  public void SendMessage(string method, object value = null) { foreach (var c in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, method, value); }
}

public class Component : Object {
  public GameObject gameObject;
  public Transform transform => gameObject.transform;
  public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component {
  Vector3 own;
  public Transform parent;
  /// <summary>
  /// Setting parent keeps the stored offset as local, so the world position moves; Unity's parent
  /// setter keeps the world position.
  /// </summary>
  public Vector3 position { get => parent ? parent.position + own : own; set => own = parent ? value - parent.position : value; }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
  internal bool started;
  public void Invoke(string method, float delay) => StartCoroutine(Later(delay, method));
  IEnumerator Later(float delay, string method) { yield return new WaitForSeconds(delay); Engine.Call(this, method); }
  public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

public struct Vector2(float x, float y) {
  public float x = x, y = y;
  public static Vector2 right => new(1, 0);
  public static Vector2 operator *(Vector2 a, float k) => new(a.x * k, a.y * k);
  public static Vector2 operator /(Vector2 a, float k) => a * (1 / k);
  public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
  public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z) {
  public float x = x, y = y, z = z;
  public static Vector3 zero => new();
  public static Vector3 left => new(-1, 0, 0);
  public static Vector3 right => new(1, 0, 0);
  public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
  public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
  public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
  public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
  /// <summary>
  /// Equality allows up to 1e-4 of distance, which is looser than Unity's 1e-5.
  /// </summary>
  public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-4f;
  public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
  /// <summary>
  /// Prints only x and y, where Unity prints all three components.
  /// </summary>
  public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public struct Color { public float a; }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public static class Time { public static float time, deltaTime = 0.02f; }
public enum KeyCode { None, Escape }
public static class Input { public static KeyCode pressed; public static bool GetKeyDown(KeyCode key) => pressed == key; }
/// <summary>
/// Camera.main is the last camera constructed, not the one tagged MainCamera as in Unity.
/// </summary>
public class Camera : Behaviour { public static Camera main; public Camera() { main = this; } }
public class Animator : Behaviour { public Dictionary<string, bool> bools = new(); public void SetBool(string key, bool value) => bools[key] = value; }
public struct LayerMask { public int value; public static implicit operator int(LayerMask m) => m.value; }

public class Rigidbody2D : Behaviour {
  public Vector3 velocity, force;
  public float drag;
  public bool isKinematic;
  public void AddForce(Vector2 f) => force += f;
  /// <summary>
  /// Moves the transform at once, whereas Unity applies MovePosition in the next physics step.
  /// </summary>
  public void MovePosition(Vector2 p) => transform.position = p;
}
public class CircleCollider2D : Behaviour { public float radius = 0.5f; internal List<BoxCollider2D> touching = new(); }
public class BoxCollider2D : Behaviour {
  public Vector2 size;
  public float Distance(Vector3 p) {
    Vector3 c = transform.position;
    return new Vector3(Math.Max(Math.Abs(p.x - c.x) - size.x / 2, 0), Math.Max(Math.Abs(p.y - c.y) - size.y / 2, 0), 0).magnitude;
  }
}
public class Collision2D { public GameObject gameObject; }
public struct RaycastHit2D { public BoxCollider2D collider; public static implicit operator bool(RaycastHit2D h) => h.collider; }

public static class Physics2D {
  public static BoxCollider2D OverlapCircle(Vector3 point, float radius, int layerMask) =>
    Engine.Live<BoxCollider2D>().FirstOrDefault(b => (layerMask & 1 << b.gameObject.layer) != 0 && b.Distance(point) <= radius);
  /// <summary>
  /// Tests only 17 evenly spaced points on the ray, not a continuous cast as in Unity.
  /// </summary>
  public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) =>
    new() { collider = Enumerable.Range(0, 17).Select(i => OverlapCircle(origin + direction * (distance * i / 16 / direction.magnitude), 0, layerMask)).FirstOrDefault(b => b) };
}

public class AudioClip : Object { public float[] data = []; public int frequency = 1; public float length => data.Length / (float)frequency; }

public class AudioSource : Behaviour {
  public AudioClip clip;
  public bool loop;
  float start = -1;
  public void Play() => start = Time.time;
  /// <summary>
  /// Prints the clip's name and ignores volume instead of playing any sound.
  /// </summary>
  public void PlayOneShot(AudioClip c, float volume = 1) => Console.WriteLine("sound: " + c.name);
  public void GetOutputData(float[] data, int channel) {
    int end = (int)((Time.time - start) * clip.frequency) - data.Length;
    for (int i = 0; i < data.Length; i++) data[i] = start >= 0 && end + i >= 0 && end + i < clip.data.Length ? clip.data[end + i] : 0;
  }
}

/// <summary>
/// Start reads the WAV file named by file instead of recording a device and ignores every argument,
/// unlike Unity.
/// </summary>
public static class Microphone {
  public static string file;
  static AudioClip heard;
  static float since;
  public static bool IsRecording(string device) => heard;
  public static void End(string device) => heard = null;
  public static int GetPosition(string device) => heard ? (int)((Time.time - since) * heard.frequency) + 1 : 0;
  // The rate from the fmt chunk, which comes first; the samples from the data chunk, wherever it is.
  public static AudioClip Start(string device, bool loop, int lengthSec, int frequency) {
    byte[] b = File.ReadAllBytes(file);
    int d = b.AsSpan().IndexOf("data"u8) + 8;
    since = Time.time;
    return heard = new() { name = "Microphone", frequency = BitConverter.ToInt32(b, 24), data = Enumerable.Range(0, (b.Length - d) / 2).Select(i => BitConverter.ToInt16(b, d + 2 * i) / 32768f).ToArray() };
  }
}

public static class PlayerPrefs {
  /// <summary>
  /// Values live in prefs.txt, which is reread on each get and rewritten on each set, while Unity
  /// caches them until they are saved.
  /// </summary>
  static Dictionary<string, int> Read() => File.Exists("prefs.txt") ? File.ReadAllLines("prefs.txt").Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
  public static int GetInt(string key, int defaultValue = 0) => Read().GetValueOrDefault(key, defaultValue);
  public static void SetInt(string key, int value) { var d = Read(); d[key] = value; File.WriteAllLines("prefs.txt", d.Select(p => p.Key + "=" + p.Value)); }
}

public static class Social {
  public static void ReportScore(long score, string board, Action<bool> callback) { Console.WriteLine($"social: score {score} reported to {board}"); callback?.Invoke(true); }
}

// The frame loop, called by the host; one step is 0.02 s.
public static class Engine {
  static List<(IEnumerator body, float due)> routines = new();

  public static void Call(object target, string method, object value = null) {
    var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    m?.Invoke(target, m.GetParameters().Length == 0 ? null : [value]);
  }
  public static void Resume(IEnumerator body) { if (body.MoveNext()) routines.Add((body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0))); }

  public static T[] Live<T>() where T : Behaviour => GameObject.all.SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled).ToArray();

  public static void Step() {
    Time.time += Time.deltaTime;
    foreach (var s in Live<MonoBehaviour>().Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
    foreach (var s in Live<MonoBehaviour>()) Call(s, "FixedUpdate");
    Physics();
    foreach (var s in Live<MonoBehaviour>()) Call(s, "Update");
    foreach (var r in routines.Where(r => r.due <= Time.time + 1e-4f).ToArray()) { routines.Remove(r); Resume(r.body); }
    Input.pressed = KeyCode.None;
    if (SceneManager.pending < 0) return;
    foreach (var s in Live<MonoBehaviour>()) Call(s, "OnDestroy");
    GameObject.all.Clear();
    routines.Clear();
    SceneManager.scenes[SceneManager.current = SceneManager.pending]();
    SceneManager.pending = -1;
  }

  // Gravity and drag move bodies with a circle; an enabled circle lands on boxes and is told of each new touch.
  static void Physics() {
    float dt = Time.deltaTime;
    foreach (var rb in Live<Rigidbody2D>().Where(r => !r.isKinematic)) {
      var c = rb.GetComponent<CircleCollider2D>();
      if (!c) continue;
      rb.velocity = (rb.velocity + (rb.force + new Vector3(0, -9.81f, 0)) * dt) * (1 / (1 + rb.drag * dt));
      rb.force = new();
      Vector3 p = rb.transform.position, n = p + rb.velocity * dt;
      var boxes = c.enabled ? Live<BoxCollider2D>() : [];
      foreach (var b in boxes) {
        Vector3 at = b.transform.position;
        float top = at.y + b.size.y / 2;
        if (Math.Abs(n.x - at.x) <= b.size.x / 2 && p.y - c.radius >= top - 0.25f && n.y - c.radius < top && rb.velocity.y <= 0) (n.y, rb.velocity.y) = (top + c.radius, 0);
      }
      rb.transform.position = n;
      var now = boxes.Where(b => b.Distance(n) <= c.radius + 0.01f).ToList();
      foreach (var b in now.Except(c.touching)) rb.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
      c.touching = now;
    }
  }
}
}

namespace UnityEngine.UI {
public class Image : Behaviour { public Color color; }
public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement {
public static class SceneManager {
  public static Action[] scenes;
  public static int current = -1, pending = -1;
  public static void LoadScene(int sceneIndex) => pending = sceneIndex;
}
}
