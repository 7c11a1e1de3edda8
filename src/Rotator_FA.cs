/*
 * Turns the object by 30 degrees per second about its local Y or X axis for each frame a method is
 * called.
 */
using UnityEngine;

public class Rotator_FA : MonoBehaviour {



    public void RotateL() {
        transform.Rotate(0, -30 * Time.deltaTime, 0);
    }

    public void RotateR() {
        transform.Rotate(0, 30 * Time.deltaTime, 0);
    }

    public void RotateU() {
        transform.Rotate(-30 * Time.deltaTime, 0, 0);
    }

    public void RotateD() {
        transform.Rotate(30 * Time.deltaTime, 0, 0);
    }
}
