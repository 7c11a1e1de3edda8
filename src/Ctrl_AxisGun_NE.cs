using UnityEngine;

/// <summary>
/// This component has no behaviour.
/// </summary>
public class Ctrl_AxisGun_NE : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
