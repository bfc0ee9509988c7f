/*
 * Shows a finished mission's times, stars and reward. SetStars shows the first n stars, and
 * CountAdAnim makes Update count the reward text up from 0 to the amount over one second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MissionCompletedMenu : MonoBehaviour
{
    public Text currentTime;
    public Text yourBestTime;
    public Text rewardText;
    public GameObject[] stars;
    int adAmount;
    float countTime = -1;

    public void SetStars(int n)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < n);
        }
    }

    public void CountAdAnim(int amount)
    {
        adAmount = amount;
        countTime = 0;
        rewardText.text = "0";
    }

    void Update()
    {
        // A countTime below 0 means no count has started, and 1 means the count has ended.
        if (countTime < 0 || countTime >= 1)
        {
            return;
        }
        countTime = Math.Min(countTime + Time.deltaTime, 1);
        // With an amount of 150 and countTime 0.5 this shows 75; at 1 it shows 150.
        rewardText.text = Mathf.RoundToInt(adAmount * countTime).ToString();
    }
}
