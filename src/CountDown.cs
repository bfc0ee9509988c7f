/*
 * Runs a three-second countdown shown in whole seconds and calls OnComplete once at the end, so
 * OnComplete must be set before the count reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    public Action OnComplete;
    public Text countDownText;
    float secondsLeft;
    bool running;

    public void StartCountDown()
    {
        secondsLeft = 3;
        running = true;
        countDownText.text = "3";
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        secondsLeft -= Time.deltaTime;
        // Rounding up shows the second still under way: 2.98 left shows 3, 0.5 shows 1, and at or
        // below zero it shows 0.
        countDownText.text = ((int)Math.Ceiling(secondsLeft)).ToString();
        if (secondsLeft <= 0)
        {
            running = false;
            OnComplete();
        }
    }
}
