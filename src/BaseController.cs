/*
 * Empty virtual Awake and Start for subclasses to override.
 */
using UnityEngine;

public class BaseController : MonoBehaviour {
    protected virtual void Awake() {
    }

    protected virtual void Start() {
    }
}
