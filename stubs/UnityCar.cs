// Stand-in for the UnityCar asset's input controller; there is no driving here.
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
    public bool disableInput;
    public int inputGear;
}
