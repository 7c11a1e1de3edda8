using UnityEngine;

/// <summary>
/// The view on the object "MainView_FA"; camPos 55 is the tank attack view, 66 the outer camera.
/// </summary>
public class Ctrl_MainView_FA : MonoBehaviour {

    public int camPos;

}
