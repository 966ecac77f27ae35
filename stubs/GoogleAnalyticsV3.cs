// Stand-in for the GoogleAnalyticsV3 analytics plug-in: prints each event.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
  public static GoogleAnalyticsV3 instance;
  void Awake() => instance = this;
  public void LogEvent(string category, string action, string label, long value) => Console.WriteLine($"analytics: {category} / {action} / {label} / {value}");
}
