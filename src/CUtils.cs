/*
 * Static helpers that pass scene loads and banner and interstitial ad calls straight through, plus
 * an Image extension that changes only the colour's alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public static class CUtils {
    public static void LoadScene(int sceneIndex) {
        SceneManager.LoadScene(sceneIndex);
    }

    public static void ShowBannerAd() {
        Advertisement.Banner.Show("banner");
    }

    public static void CloseBannerAd() {
        Advertisement.Banner.Hide();
    }

    public static void ShowInterstitialAd() {
        Advertisement.Show("video");
    }

    public static void SetColorAlpha(this Image image, float alpha) {
        // Color is a struct, so it is copied, changed and then assigned back.
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
