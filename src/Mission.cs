/*
 * Holds one mission's time limit, reward and car template, and leads the player through its park
 * spots in order. StartMission shows only the first spot, and each ActivateNextParkSpot hides the
 * current spot and shows the next.
 */
using UnityEngine;

public class Mission : MonoBehaviour
{
    public float missionTime;
    public float recordTime;
    public int reward;
    public bool startGearSiftArrow;
    public CarPlayer car;
    public GameObject[] parkSpots;
    int currentSpot;

    public void StartMission()
    {
        currentSpot = 0;
        for (int i = 0; i < parkSpots.Length; i++)
        {
            parkSpots[i].SetActive(i == 0);
        }
    }

    public bool ActivateNextParkSpot()
    {
        parkSpots[currentSpot].SetActive(false);
        currentSpot++;
        // With three spots, the first two calls return false and the third returns true, leaving
        // every spot hidden.
        if (currentSpot >= parkSpots.Length)
        {
            return true;
        }
        parkSpots[currentSpot].SetActive(true);
        return false;
    }

    public void SpawnPlayer()
    {
        GameManager.instance.currentCar = Instantiate(car);
    }
}
