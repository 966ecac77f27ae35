/*
 * Static helpers that store per-level best scores and a guide flag in CPlayerPrefs. Each score key
 * is the shared prefix with the level number appended.
 */
using UnityEngine;
using ZKWCryptoPlayerPrefs;

namespace Bravivio
{
    public class Utils
    {
        public static int GetBestScore(int level)
        {
            return CPlayerPrefs.GetInt("best_score_" + level);
        }

        public static void SetBestScore(int level, int best)
        {
            CPlayerPrefs.SetInt("best_score_" + level, best);
        }

        public static void ShowGuide()
        {
            CPlayerPrefs.SetBool("show_guide", true);
        }

        public static bool IsGuideShown()
        {
            return CPlayerPrefs.GetBool("show_guide", false);
        }
    }
}
