/*
 * Xunit tests that drive the game through the stub engine and check positions, texts, saved prefs
 * and the captured console. The constructor routes Console output into log and installs the
 * scenes. Level writes a generated WAV, deletes prefs.txt unless fresh is false, and loads the
 * level. Run steps 50 frames a second and returns the highest probe value.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test plays the host's scenes through the engine's frame step; the microphone hears a square wave.
public class GameTests {
  StringWriter log = new();
  /// <summary>
  /// Splitting gives one more piece than there are matches, so two matches give three pieces and a
  /// count of 2.
  /// </summary>
  int Count(string text) => log.ToString().Split(text).Length - 1;
  static Transform P => Player.instance.transform;
  static Vector3 Away = Vector3.right * 10;

  public GameTests() { Console.SetOut(log); Program.Install(); }

  static int Escape() { Input.pressed = KeyCode.Escape; Run(0.02f); return SceneManager.current; }

  static float Run(float seconds, Func<float> probe = null) {
    float top = -99;
    for (int i = 0; i < seconds * 50; i++) { Engine.Step(); top = Math.Max(top, probe?.Invoke() ?? 0); }
    return top;
  }

  static MainController Level(float amplitude, float seconds, bool fresh = true) {
    if (fresh) File.Delete("prefs.txt");
    File.WriteAllBytes(Microphone.file = Path.GetTempFileName(), [.. "RIFF\x24\0\x04\0WAVEfmt \x10\0\0\0\x01\0\x01\0\0\x20\0\0\0\x40\0\0\x02\0\x10\0data\0\0\x04\0"u8,
      .. Enumerable.Range(0, 131072).SelectMany(i => BitConverter.GetBytes((short)((i % 2 * 2 - 1) * amplitude * 32767)))]);
    SceneManager.LoadScene(1);
    // The extra 0.04 s is two steps: one loads the scene and one runs Start.
    Run(0.04f + seconds);
    return MainController.instance;
  }

  [Fact]
  public void HomeButtons() {
    Run(0.04f);
    LevelController.SetCurrentLevel(2);
    var home = GameObject.Find("Home").GetComponent<HomeController>();
    home.OnClick(1);
    Run(0.02f);
    Assert.Equal(0, SceneManager.current);
    home.OnClick(0);
    Run(0.02f);
    Assert.Equal((1, 1, "ads: banner hidden\nsound: button\nsound: button\n"), (SceneManager.current, LevelController.GetCurrentLevel(), log.ToString()));
  }

  [Fact]
  public void VoiceBecomesLoudness() {
    Level(0.05f, 0.3f);
    // With precision 1, the loudness must round to 5.0 for an amplitude of 0.05.
    Assert.Equal(5, Player.instance.loudness, 1);
  }

  [Fact]
  public void SilenceStandsQuietWalksLoudJumps() {
    Level(0, 1);
    Assert.Equal(new Vector3(0, 0.5f, 0), P.position);
    Level(0.05f, 1);
    Assert.Equal((true, 0.5f), (P.position.x > 1, P.position.y));
    Level(0.15f, 0);
    // At an amplitude of 0.15, the highest y reached in 3 s lies between 1 and 2.
    Assert.InRange(Run(3, () => P.position.y), 1, 2);
  }

  [Fact]
  public void ScoreIsTheCamerasWholeXAndNeverFalls() {
    var score = Level(0.05f, 1.5f).scoreTxt;
    string reached = (int)P.position.x + "";
    // Sending the player back to the origin must leave the score at the x already reached.
    P.position = Vector3.zero;
    Run(0.1f);
    Assert.Equal((reached, false), (score.text, reached == "0"));
  }

  [Fact]
  public void GameOverOnceKeepingTheBest() {
    var main = Level(0.05f, 8);
    main.OnGameOver();
    int best = Bravivio.Utils.GetBestScore(1);
    // The last field strings four counts together, so "1111" means the hit sound, the score
    // report, Best Score and the ad show each appear exactly once.
    Assert.Equal((main.scoreTxt.text, main.scoreTxt.text, 0.4f, Vector3.zero, "1111"), (best + "", main.bestScoreText.text, main.overlay.color.a, main.gameOver.transform.position,
      "" + Count("sound: hit") + Count("social:") + Count("Best Score") + Count("ads: show")));
    // With prefs kept, a silent round's game over leaves the best score unchanged and reports no
    // score again.
    Level(0, 0.1f, false).OnGameOver();
    Assert.Equal((best, 1), (Bravivio.Utils.GetBestScore(1), Count("social:")));
  }

  [Fact]
  public void WinUnlocksOnlyFromTheHighestLevel() {
    var main = Level(0, 0.1f);
    P.position = GameObject.Find("Destination").transform.position;
    Run(1.6f);
    Assert.Equal((true, 1), (Camera.main.transform.position.x < P.position.x - 1, LevelController.GetUnlockLevel()));
    Run(0.5f);
    main.OnWin();
    Assert.Equal((Vector3.zero, 2), (main.gameWin.transform.position, LevelController.GetUnlockLevel()));
  }

  [Fact]
  public void GuideOnTheFirstGameOnly() {
    var guide = Level(0, 0.4f).gameGuide.transform;
    Assert.Equal(Away, guide.position);
    Run(0.5f);
    Assert.Equal(Vector3.zero, guide.position);
    MainController.instance.HideGameGuide();
    Run(0.4f);
    Assert.Equal((Away, Away), (guide.position, Level(0, 1.5f, false).gameGuide.transform.position));
  }

  [Fact]
  public void EscapeGoesHomeOnlyAfterAGameOver() {
    var main = Level(0, 0.1f);
    Assert.Equal(1, Escape());
    main.OnGameOver();
    Assert.Equal(0, Escape());
  }

  [Fact]
  public void ShareLogsInFirstAndALoginOfItsOwnSharesNothing() {
    Level(0, 0.1f);
    // A login started directly shares nothing; resetting IsLoggedIn makes each share click log in
    // again, and each click still shares once.
    FB.IsLoggedIn = false;
    FacebookController.instance.LoginFacebook();
    FB.IsLoggedIn = false;
    MainController.instance.ShareButtonClick();
    MainController.instance.ShareButtonClick();
    Assert.Equal((2, 2), (Count("facebook: shared"), Count("Buttons / Share Complete")));
  }

  [Fact]
  public void PlatformPingPongsBetweenDeltaAAndDeltaB() {
    Level(0, 0);
    var platform = GameObject.Find("Platform").transform;
    // Run returns the largest probe value, so the maximum x is 21 and, through -x, the minimum is
    // 18: 17 plus deltaB 4 and 17 plus deltaA 1.
    Assert.Equal((21, -18), (Run(10, () => platform.position.x), Run(10, () => -platform.position.x)));
  }
}
