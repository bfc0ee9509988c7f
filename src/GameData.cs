/*
 * Holds the player's money, the car objects and the indexes of the bought cars; AddMoney adds the
 * amount as given.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData instance;

    public int totalmoney;
    public GameObject[] cars;
    public List<int> purchasedCars = new List<int>();

    void Awake()
    {
        instance = this;
    }

    public void AddMoney(int amount)
    {
        totalmoney += amount;
    }
}
