/*
 * Gives other code one shared way to reach the HUD's timer, countdown and gear-shift arrow;
 * ResetUI hides the arrow.
 */
using UnityEngine;

public class GameHud : MonoBehaviour
{
    public static GameHud instance;

    public TimerUI timerUI;
    public CountDown countDown;
    public GameObject gearShiftArrow;

    void Awake()
    {
        instance = this;
    }

    public void SetGearShiftArrow(bool show)
    {
        gearShiftArrow.SetActive(show);
    }

    public void ResetUI()
    {
        SetGearShiftArrow(false);
    }
}
