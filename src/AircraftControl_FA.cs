/*
 * Each frame, copies one control-surface angle from the parent aircraft controller onto this
 * object's local rotation, picking the angle by the code in init_Controller.
 */
using UnityEngine;

public class AircraftControl_FA : MonoBehaviour {

    /// <summary>
    /// Codes: 1 or -1 is flap, -2 left aileron, 2 right aileron, 3 or -3 elevator, 4 or -4 rudder;
    /// any other value leaves the rotation untouched.
    /// </summary>
    public int init_Controller;
    private Ctrl_Aircraft_FA aircraft;

	void Start () {

        aircraft = GetComponentInParent<Ctrl_Aircraft_FA>();
    }
	
	void Update ()
    {
        if (init_Controller == -1 || init_Controller == 1)
        {
            transform.localEulerAngles = new Vector3(aircraft.angleFlap, 0, 0);
        }

        if (init_Controller == -2)
        {

            transform.localEulerAngles = new Vector3(aircraft.angleAileronL, 0, 0);
        }
        
        if (init_Controller == 2)
        {
            transform.localEulerAngles = new Vector3(aircraft.angleAileronR, 0, 0);
        }
        
        if (init_Controller == -3 || init_Controller == 3)
        {
            transform.localEulerAngles = new Vector3(aircraft.angleElevator, 0, 0);
        }

        if (init_Controller == -4 || init_Controller == 4)
        {
            // Only the rudder turns about the local Y axis; the other surfaces turn about X.
            transform.localEulerAngles = new Vector3(0, aircraft.angleRudder, 0);
        }

    }

}
