/*
 * Runs one level's play session. At start it reads the current level, shows its stored best score
 * and subscribes to Facebook login and share callbacks. Score is the furthest whole x position the
 * main camera reaches, and game over saves and reports a new best score before the game-over panel
 * slides in. The game-over, win and guide panels share one pattern: an iTween value tween calls
 * OnUpdate to fade the overlay alpha between 0 and 0.4 while the panel moves to the origin.
 * Sharing logs in first when needed and finishes from the login callback using sharePending.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class MainController : BaseController {
    public GameObject gameOver, gameWin, gameGuide;
    public Image overlay;
    public Text scoreTxt, bestScoreText;
    public Status status = Status.Playing;
    public enum Status { Playing, Over }

    int score = 0;
    int level;
    bool sharePending = false;

    /// <summary>
    /// Static handle to the most recently awakened MainController, assigned in Awake so it is set
    /// before Start methods run.
    /// </summary>
    public static MainController instance;

    protected override void Awake() {
        base.Awake();
        instance = this;
    }

    protected override void Start() {
        base.Start();

        level = LevelController.GetCurrentLevel();
        bestScoreText.text = Bravivio.Utils.GetBestScore(level).ToString();

        GoogleAnalyticsV3.instance.LogEvent("Level", "Start Level", level.ToString(), 0);

        FacebookController.instance.InitFacebook();
        FacebookController.instance.onFacebookLoginComplete += OnLoginFacebookComplete;
        FacebookController.instance.onPostFeedComplete += OnShareLinkComplete;

        // The guide shows only the first time, because the flag is stored immediately while the
        // panel itself appears after a 0.5 second delay.
        if (!Bravivio.Utils.IsGuideShown()) {
            Invoke("ShowGameGuide", .5f);
            Bravivio.Utils.ShowGuide();
        }
        CUtils.ShowBannerAd();
    }

    public void OnGameOver() {
        // After the first call, further game-over calls return here, so the best score is saved
        // and the interstitial shown only once.
        if (status == Status.Over) { return; } 
        status = Status.Over;

        int bestScore = Bravivio.Utils.GetBestScore(level);
        if (score > bestScore) {
            bestScore = score;
            bestScoreText.text = bestScore.ToString();
            Bravivio.Utils.SetBestScore(level, bestScore);

            ReportScore();
            GoogleAnalyticsV3.instance.LogEvent("Level", "Best Score", bestScore.ToString(), 0);
        }
        ShowGameOver();
    }

    public void OnWin() {
        int levelUnlock = LevelController.GetUnlockLevel();
        // Only winning the highest unlocked level unlocks the next one. With unlock 3, winning
        // level 3 sets it to 4, while winning level 2 changes nothing.
        if (level == levelUnlock) {
            LevelController.SetUnlockLevel(levelUnlock + 1);
        }

        ShowGameWin();
        GoogleAnalyticsV3.instance.LogEvent("Level", "Complete", level.ToString(), 0);
    }

    private void ShowGameOver() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", .4f, "time", .3f, "onupdate", "OnUpdate"));
        // The controller's own object is moved five units left before the panel tweens to the
        // origin.
        transform.position = Vector3.left * 5;
        iTween.MoveTo(gameOver, Vector3.zero, .3f);
        CUtils.ShowInterstitialAd();
    }

    private void ShowGameWin() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", .4f, "time", .3f, "onupdate", "OnUpdate"));
        transform.position = Vector3.left * 5;
        iTween.MoveTo(gameWin, Vector3.zero, .3f);
    }

    private void ShowGameGuide() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", .4f, "time", .3f, "onupdate", "OnUpdate"));
        transform.position = Vector3.left * 5;
        iTween.MoveTo(gameGuide, Vector3.zero, .3f);
    }

    public void HideGameGuide() {
        iTween.ValueTo(gameObject, iTween.Hash("from", .4, "to", 0f, "time", .3f, "onupdate", "OnUpdate"));

        iTween.MoveTo(gameGuide, Vector3.right * 10, .3f);
    }

    // Reports the level's best score to the leaderboard.
    void ReportScore() {
        // The leaderboard id is built from the level, so level 2 reports to best_score_2, using
        // the value just stored by SetBestScore.
        Social.ReportScore(Bravivio.Utils.GetBestScore(level), "best_score_" + level, null);
    }

    void OnUpdate(float value) {
        overlay.SetColorAlpha(value);
    }

	void Update () {
        if (status == Status.Over && Input.GetKeyDown(KeyCode.Escape)) {
            CUtils.LoadScene(0);
        }

        // The score is the truncated camera x and never decreases. For example, x 12.7 gives 12,
        // and moving back to 10 keeps 12.
        int camPos = (int)Camera.main.transform.position.x;
        if (camPos > score) {
            score = camPos;
            scoreTxt.text = score.ToString();
        }
	}

    public void ShareButtonClick() {
        if (!FB.IsInitialized) {
            Toast.instance.ShowMessage("Something went wrong. Please try again later", 1.5f);
            return;
        }

        if(FB.IsLoggedIn) {
            DoShare();
        } else {
			// Remembers the request so that OnLoginFacebookComplete can do the share once login
			// completes.
			sharePending = true;
			FacebookController.instance.LoginFacebook();
        }
        GoogleAnalyticsV3.instance.LogEvent("Buttons", "Share Click", "Share Click", 0);
    }

	void OnLoginFacebookComplete () {
		if(sharePending) {
			DoShare();
		}

		// Cleared after every login completion, so a later login that sharing did not start will
		// not trigger a share.
		sharePending = false;
	}

    void DoShare() {
        FacebookController.instance.ShareLink();

        GoogleAnalyticsV3.instance.LogEvent("Buttons", "Share Open", "Share Open", 0);
    }

    void OnShareLinkComplete() {
        GoogleAnalyticsV3.instance.LogEvent("Buttons", "Share Complete", "Share Complete", 0);
    }
}
