// Replacement for Unity's standard 2D camera script: the camera keeps the target's x and y while it has one.
using UnityEngine;

namespace UnityStandardAssets._2D {
public class Camera2DFollow : MonoBehaviour {
  public Transform target;
  void Update() { if (target) transform.position = new(target.position.x, target.position.y, transform.position.z); }
}
}
