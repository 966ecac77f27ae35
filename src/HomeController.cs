/*
 * Home screen controller: it hides the banner ad on start and maps button indexes to actions,
 * where index 0 loads scene 1 with level 1 selected.
 */
using UnityEngine;

public class HomeController : BaseController {
    private const int PLAY = 0;
    private const int RANK = 1;

    protected override void Start() {
        base.Start();
        CUtils.CloseBannerAd();
    }

    /// <summary>
    /// Only index 0 has an action, and every index, handled or not, plays the default button sound.
    /// </summary>
    public void OnClick(int index) {
        switch (index) {
            case PLAY:
                CUtils.LoadScene(1);
                LevelController.SetCurrentLevel(1);
                break;
        }
        Sound.instance.PlayButton(Sound.Button.Default);
    }
}
