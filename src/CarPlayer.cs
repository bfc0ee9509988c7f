/*
 * Gives other code the car's controller, Rigidbody and trailer; Awake takes the first two from its
 * own object, so they must be added before it. ResetCar only zeroes the velocity.
 */
using UnityEngine;

public class CarPlayer : MonoBehaviour
{
    public AxisCarController axisCarController;
    public Rigidbody carRigidbody;
    public bool disableDamage;
    public GameObject trailer;

    void Awake()
    {
        axisCarController = GetComponent<AxisCarController>();
        carRigidbody = GetComponent<Rigidbody>();
    }

    public void ResetCar()
    {
        carRigidbody.velocity = Vector3.zero;
    }
}
