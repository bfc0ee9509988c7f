/*
 * Keeps a running count for each achievement type in PlayerPrefs under the enum name;
 * ProgressAchievement adds to it, starting from 0 for a key not yet stored.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    public enum AchievementsType
    {
        RewindTime
    }

    public static AchievementsManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ProgressAchievement(AchievementsType type, int amount)
    {
        string key = type.ToString();
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
    }
}
