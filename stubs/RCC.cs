// Stand-in for Realistic Car Controller's camera, which follows playerCar; nothing is drawn.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}
