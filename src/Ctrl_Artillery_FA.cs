using UnityEngine;

/// <summary>
/// The gun tagged "Artillery": its shells take firePower as their speed, and signal_GunReady is 1
/// while it is ready, 0 while not.
/// </summary>
public class Ctrl_Artillery_FA : MonoBehaviour {

    public float firePower;
    public int signal_GunReady;

}
