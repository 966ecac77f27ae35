/*
 * The current level lives in a static field that starts at 1 and lasts for the process. The
 * unlocked level is stored through CPlayerPrefs under unlock_level and defaults to 1.
 */
using ZKWCryptoPlayerPrefs;

public class LevelController {
    private static int currentLevel = 1;

    public static int GetCurrentLevel() {
        return currentLevel;
    }

    public static void SetCurrentLevel(int level) {
        currentLevel = level;
    }

    public static int GetUnlockLevel() {
        return CPlayerPrefs.GetInt("unlock_level", 1);
    }

    public static void SetUnlockLevel(int level) {
        CPlayerPrefs.SetInt("unlock_level", level);
    }
}
