// Does Unity's part and no more: builds the two scenes, runs the frames, presses the buttons, prints what it sees.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets._2D;

public static class Program {
  public static void Main(string[] args) {
    // The stub Microphone reads this WAV file; the first argument overrides the default path.
    Microphone.file = args.Length > 0 ? args[0] : "voice.wav";
    Install();
    // Loads take effect at the end of a step, so step one builds the home scene and step two calls
    // its Start methods.
    Run(2);
    var home = GameObject.Find("Home").GetComponent<HomeController>();
    home.OnClick(1);
    // OnClick(1) keeps the home scene and OnClick(0) requests the level scene, which the next
    // Run(2) builds and starts.
    home.OnClick(0);
    Run(2);
    var main = MainController.instance;
    var mic = GameObject.Find("Mic").GetComponent<MicrophoneInput>();
    // A panel at the origin counts as shown, so the loop ends on a status change, a shown win
    // panel, or after the clip length plus 2 s.
    for (float end = Time.time + mic.GetComponent<AudioSource>().clip.length + 2; main.status == 0 && main.gameWin.transform.position != Vector3.zero && Time.time < end; Run(1)) {
      if (main.gameGuide.transform.position == Vector3.zero) { Console.WriteLine("guide shown: closing it"); main.HideGameGuide(); }
      // Time.time * 50 counts steps, so a line prints every 25 steps, that is every 0.5 s (t = 1.0
      // gives 50).
      if (Math.Round(Time.time * 50) % 25 == 0) Console.WriteLine($"t {Time.time:0.0} s  player {Player.instance.transform.position}  loudness {mic.loudness:0.0}  score {main.scoreTxt.text}");
    }
    Console.WriteLine($"round ends: {main.status}, best score {main.bestScoreText.text}");
    main.ShareButtonClick();
    Input.pressed = KeyCode.Escape;
    Run(1);
    Console.WriteLine("scene " + SceneManager.current);
  }

  static void Run(int frames) { while (frames-- > 0) Engine.Step(); }

  public static void Install() {
    SceneManager.scenes = [() => { Sounds(); Add<HomeController>("Home"); }, Level];
    SceneManager.LoadScene(0);
  }

  static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() {
    var o = new GameObject(name);
    // The GameObject constructor already adds a Transform, so Add<Transform> reuses that one.
    var c = o.GetComponent<T>() ?? o.AddComponent<T>();
    c.transform.position = new(x, y, 0);
    return c;
  }

  static void Sounds() {
    // Sound's Awake, which runs inside AddComponent, fetches the AudioSource added just before it;
    // each single clip sits at index 0 for Button.Default and Others.Hit.
    var sound = Add<AudioSource>("Sound").gameObject.AddComponent<Sound>();
    (sound.buttonClips, sound.otherClips) = ([new() { name = "button" }], [new() { name = "hit" }]);
  }

  static GameObject Panel(string name) => Add<Transform>(name, 10).gameObject;

  static GameObject Box(string name, float x, float y, float w, float h, int layer = 8) {
    var box = Add<BoxCollider2D>(name, x, y);
    (box.size, box.gameObject.layer, box.gameObject.tag) = (new(w, h), layer, name);
    return box.gameObject;
  }

  static void Level() {
    Sounds();
    Add<GoogleAnalyticsV3>("Analytics");
    Add<FacebookController>("Facebook").shareLink = "https://example.com/";
    Add<Toast>("Toast").text = Add<Text>("ToastText");
    // A height of 0.5 equals the circle's radius, so the player starts resting on the ground's top
    // at y 0.
    var body = Add<Rigidbody2D>("Player", 0, 0.5f);
    body.drag = 3;
    body.gameObject.AddComponent<Animator>();
    body.gameObject.AddComponent<CircleCollider2D>();
    var player = body.gameObject.AddComponent<Player>();
    (player.platformLayerMask.value, player.dist2Ground) = (1 << 8, 0.6f);
    (player.rightPoint = Add<Transform>("Front", 0.6f, -0.3f)).parent = body.transform;
    (player.leftFootPoint = Add<Transform>("Foot", 0, -0.6f)).parent = body.transform;
    Add<Camera>("Main Camera").gameObject.AddComponent<Camera2DFollow>().target = body.transform;
    Add<AudioSource>("Mic").gameObject.AddComponent<MicrophoneInput>();
    Box("Ground", 18, -0.5f, 42, 1);
    Box("Obstacle", 12, 0.3f, 0.5f, 0.6f, 0);
    Box("Destination", 30, 1.5f, 0.2f, 3, 0);
    // Its kinematic body keeps the physics step from moving it; the tests expect it between x 18
    // and 21, that is the centre 17 plus deltaA and deltaB.
    var line = Box("Platform", 17, 2, 2, 0.4f).AddComponent<MoveOnLine3>();
    line.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
    (line.deltaA, line.deltaB) = (new(1, 0, 0), new(4, 0, 0));
    var main = Add<MainController>("Main");
    (main.gameOver, main.gameWin, main.gameGuide) = (Panel("GameOver"), Panel("GameWin"), Panel("Guide"));
    (main.overlay, main.scoreTxt, main.bestScoreText) = (Add<Image>("Overlay"), Add<Text>("Score"), Add<Text>("BestScore"));
  }
}
