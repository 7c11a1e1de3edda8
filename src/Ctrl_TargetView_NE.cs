/*
 * Each frame, places a target camera 850 units behind and 350 above the aim point that matches the
 * player ship's selected gun (1 main, 2 side) and points it at that point. Any other selection
 * hides the camera.
 */
using UnityEngine;

public class Ctrl_TargetView_NE : MonoBehaviour {

	public Transform point_MainGunTarget;
	public Transform point_SideGunTarget;

	public GameObject targetCam;

	Ctrl_PlayerShip_NE playerShip;

	void Start ()
	{
		playerShip = GameObject.Find("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE>();
	}

	void Update ()
	{
		if (playerShip.selected_Gun == 1)
		{
			// The offset is in the aim point's local space, so the camera turns with the point.
			targetCam.transform.position = point_MainGunTarget.TransformPoint(Vector3.forward*-850 +Vector3.up*350);
		
			targetCam.transform.LookAt(point_MainGunTarget.position);

			if (targetCam.activeSelf == false)
			{
				targetCam.SetActive(true);
			}
		}

		else if (playerShip.selected_Gun == 2)
		{
			targetCam.transform.position = point_SideGunTarget.TransformPoint(Vector3.forward*-850 +Vector3.up*350);
			
			targetCam.transform.LookAt(point_SideGunTarget.position);

			if (targetCam.activeSelf == false)
			{
				targetCam.SetActive(true);
			}
		}

		else
		{
			if (targetCam.activeSelf == true)
			{
				targetCam.SetActive(false);
			}
		}
	}
}
