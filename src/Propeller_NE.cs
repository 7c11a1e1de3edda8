using UnityEngine;

public class Propeller_NE : MonoBehaviour {

	/// <summary>
	/// Degrees per second about local Z, e.g. 50 degrees per frame at 60 fps.
	/// </summary>
	private int angularVelocity = 3000;

	// Update is called once per frame
	void Update () {
	
		transform.Rotate (Vector3.forward * Time.deltaTime * angularVelocity);

	}

}
