/*
 * Shows a message in its Text, then hides it after time seconds through a Timer coroutine. Awake
 * stores the instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
    public Text text;

    public static Toast instance;

    void Awake() {
        instance = this;
    }

    public void ShowMessage(string message, float time) {
        text.text = message;
        text.enabled = true;
        Timer.Schedule(this, time, () => {
            text.enabled = false;
        });
    }
}
