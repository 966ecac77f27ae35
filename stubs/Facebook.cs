// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): sign-in and sharing succeed at once; sharing prints the link.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
public class Result { public string Error; public bool Cancelled; }

public static class FB {
  public static bool IsInitialized, IsLoggedIn;
  public static void Init() => IsInitialized = true;
  public static void LogInWithPublishPermissions(IEnumerable<string> permissions, Action<Result> callback) { IsLoggedIn = true; callback(new()); }
  public static void ShareLink(Uri contentURL, Action<Result> callback) { Console.WriteLine("facebook: shared " + contentURL); callback(new()); }
}
}
