using UnityEngine;

public class LevelManger : MonoBehaviour
{
    public static LevelManger ins;

    private void Awake()
    {
        ins = this;
    }

    // Keeps the best stars of the current level and unlocks the next one.
    public void LevelCompleted(int stars)
    {
        int level = PlayerPrefs.GetInt("CurrentLevel");
        if (stars > PlayerPrefs.GetInt("Level" + level + "Stars"))
        {
            PlayerPrefs.SetInt("Level" + level + "Stars", stars);
        }
        if (level + 1 > PlayerPrefs.GetInt("UnlockedLevels"))
        {
            PlayerPrefs.SetInt("UnlockedLevels", level + 1);
        }
    }
}
