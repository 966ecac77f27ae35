// Replacement for the iTween library: ValueTo and MoveTo, linear, as a MonoBehaviour added to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
  public enum EaseType { linear }
  Vector3 from, to;
  float time, t;
  bool single, pingpong;
  string onupdate, oncomplete;
  Transform moving;

  public static Hashtable Hash(params object[] args) { var h = new Hashtable(); for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1]; return h; }

  static Vector3 Value(object o) => o is Vector3 v ? v : new(Convert.ToSingle(o), 0, 0);

  /// <summary>
  /// Honours only from, to, time or speed, onupdate, oncomplete and a pingpong looptype; other
  /// keys, such as delay and easetype, which iTween applies, are ignored.
  /// </summary>
  public static void ValueTo(GameObject target, Hashtable a) {
    var tw = target.AddComponent<iTween>();
    (tw.single, tw.from, tw.to) = (!(a["from"] is Vector3), Value(a["from"]), Value(a["to"]));
    tw.time = a["time"] != null ? Convert.ToSingle(a["time"]) : (tw.to - tw.from).magnitude / Convert.ToSingle(a["speed"]);
    (tw.onupdate, tw.oncomplete, tw.pingpong) = (a["onupdate"] as string, a["oncomplete"] as string, "pingpong".Equals(a["looptype"]));
  }

  public static void MoveTo(GameObject target, Vector3 position, float time) {
    var tw = target.AddComponent<iTween>();
    (tw.moving, tw.from, tw.to, tw.time) = (target.transform, target.transform.position, position, time);
  }

  void Update() {
    float k = Math.Min((t += Time.deltaTime) / time, 1);
    Vector3 v = from + (to - from) * k;
    if (moving) moving.position = v;
    else if (onupdate != null) gameObject.SendMessage(onupdate, single ? v.x : v);
    if (k < 1) return;
    if (pingpong) { (t, from, to) = (0, to, from); return; }
    enabled = false;
    if (oncomplete != null) gameObject.SendMessage(oncomplete);
  }
}
