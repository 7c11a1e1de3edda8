using UnityEngine;

/// <summary>
/// Holds the control surface angles that each AircraftControl_FA below it reads every frame.
/// </summary>
public class Ctrl_Aircraft_FA : MonoBehaviour {

    public float angleFlap;
    public float angleAileronL;
    public float angleAileronR;
    public float angleElevator;
    public float angleRudder;

}
