/*
 * Holds only the text that shows why the mission failed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFailedMenu : MonoBehaviour
{
    public Text missionFailText;
}
