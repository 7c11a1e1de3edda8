/*
 * Eases the object it sits on toward a viewpoint chosen each frame from the player ship's state.
 * Awake finds the ship by scene name and takes its observer point, so that object must exist
 * first. While the ship is alive, observer mode wins over the gun view points, which are picked by
 * selected_Gun 1 to 4. When the ship is not alive, nothing moves.
 */
using UnityEngine;

public class MissionView_NE : MonoBehaviour {

	private Ctrl_PlayerShip_NE playerShip;

	public Transform point_View_MainGun;
	public Transform point_View_SideGun;
	public Transform point_View_FlakGun;
	public Transform point_View_AAGun;
	private Transform point_View_Observer;

	private Transform m_transform;

	// Use this for initialization
	void Awake () {
		playerShip      = GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ();
		point_View_Observer = playerShip.point_Observer;
		m_transform     = transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (playerShip.isLive) {
			if (!playerShip.observerIsSelected) {

				// A factor of deltaTime times 0.5 moves about 0.8 percent of the remaining gap per
				// frame at 60 fps, so gun views settle slowly; a selected_Gun outside 1 to 4
				// leaves the view still.
				if (playerShip.selected_Gun == 1) {
					m_transform.position = Vector3.Lerp (m_transform.position, point_View_MainGun.position, Time.deltaTime * 0.5f);
					m_transform.rotation = Quaternion.Lerp (m_transform.rotation, point_View_MainGun.rotation, Time.deltaTime * 0.8f);
				}
				
				if (playerShip.selected_Gun == 2) {      
					m_transform.position = Vector3.Lerp (m_transform.position, point_View_SideGun.position, Time.deltaTime * 0.5f);
					m_transform.rotation = Quaternion.Lerp (m_transform.rotation, point_View_SideGun.rotation, Time.deltaTime * 0.8f);
				}
				
				if (playerShip.selected_Gun == 3) {      
					m_transform.position = Vector3.Lerp (m_transform.position, point_View_FlakGun.position, Time.deltaTime * 0.5f);
					m_transform.rotation = Quaternion.Lerp (m_transform.rotation, point_View_FlakGun.rotation, Time.deltaTime * 0.8f);
				}
				
				if (playerShip.selected_Gun == 4) {      
					m_transform.position = Vector3.Lerp (m_transform.position, point_View_AAGun.position, Time.deltaTime * 0.5f);
					m_transform.rotation = Quaternion.Lerp (m_transform.rotation, point_View_AAGun.rotation, Time.deltaTime * 0.8f);
				}

			} else {

				// Position eases ten times faster here than toward the gun points, and rotation
				// almost four times faster.
				m_transform.position = Vector3.Lerp (m_transform.position, point_View_Observer.position, Time.deltaTime * 5.0f);
				m_transform.rotation = Quaternion.Lerp (m_transform.rotation, point_View_Observer.rotation, Time.deltaTime * 3.0f);

			}
		}

	}

}
