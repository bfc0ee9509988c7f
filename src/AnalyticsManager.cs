/*
 * Writes each analytics event to the debug log as the event name, a colon, and its data.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager instance;

    void Awake()
    {
        instance = this;
    }

    public void CreateEvent(string eventName, string data)
    {
        Debug.Log(eventName + ": " + data);
    }
}
