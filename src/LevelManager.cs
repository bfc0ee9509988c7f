/*
 * Returns the mission at currentLevel and currentMissions, and keeps one best time per level,
 * mission and difficulty in PlayerPrefs under a key such as Record_0_0_1.
 */
using System;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Serializable]
    public class Level
    {
        public Mission[] missions;
    }

    public static LevelManager instance;

    public Level[] levels;
    public int currentLevel;
    public int currentMissions;
    public int difficulty;

    void Awake()
    {
        instance = this;
    }

    public Mission GetMission()
    {
        return levels[currentLevel].missions[currentMissions];
    }

    public void CompleteMission(float time, float timeLeft, int difficulty)
    {
        string key = RecordKey(difficulty);
        // A lower time replaces the stored one: with 70 stored, 80 keeps 70 and 60 stores 60, and
        // the first finish always stores its time.
        if (!PlayerPrefs.HasKey(key) || time < PlayerPrefs.GetFloat(key))
        {
            PlayerPrefs.SetFloat(key, time);
        }
    }

    public float GetMissionRecord()
    {
        // Reads with the difficulty field and gives 0 when no record exists.
        return PlayerPrefs.GetFloat(RecordKey(difficulty));
    }

    string RecordKey(int difficulty)
    {
        return "Record_" + currentLevel + "_" + currentMissions + "_" + difficulty;
    }
}
