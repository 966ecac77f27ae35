// Stand-in for the Unity Ads service (not rebuilt): prints what it would show.
using System;

namespace UnityEngine.Advertisements {
public static class Advertisement {
  public static void Show(string placementId) => Console.WriteLine("ads: show " + placementId);
  public static class Banner {
    public static void Show(string placementId) => Console.WriteLine("ads: banner " + placementId);
    public static void Hide() => Console.WriteLine("ads: banner hidden");
  }
}
}
