using System;
using System.Collections;
using UnityEngine;

public class Timer {
    // Runs action after delay seconds on the behaviour's coroutines.
    public static void Schedule(MonoBehaviour behaviour, float delay, Action action) {
        behaviour.StartCoroutine(Run(delay, action));
    }

    private static IEnumerator Run(float delay, Action action) {
        yield return new WaitForSeconds(delay);
        action();
    }
}
