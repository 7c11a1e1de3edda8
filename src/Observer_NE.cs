/*
 * Turns the observer view and drives the main camera's zoom each frame from the player ship's
 * state. In observer mode, first-touch drags and the comma, period, equals and minus keys turn
 * this object about its Y axis and ease a target field of view toward 15 or 59 degrees. Otherwise
 * the target resets to the field of view cached in Start, and rotation eases toward the selected
 * gun's target indicator. Either way the camera then eases toward that target by a factor of
 * deltaTime.
 */
using UnityEngine;

public class Observer_NE : MonoBehaviour {

	private Ctrl_PlayerShip_NE playerShip;
	private float fieldOfView;
	private float originFOV;
	private Transform m_transform;
	// Use this for initialization
	void Start () {
		m_transform = transform;
		fieldOfView = Camera.main.fieldOfView;
		originFOV   = Camera.main.fieldOfView;
		playerShip  = GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE>();
	}

	void Control_Observer () {

		if (playerShip.observerIsSelected) {

			//--------------Touches--------------//
			// Processed only for the first touch.
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Moved) {

					// Rotates by left and right.
					if (touch.position.y < Screen.height * 0.5f) {
						if (touch.deltaPosition.x > 0.1f) {
							RotateToRight ();
						}
						if (touch.deltaPosition.x < -0.1f) {
							RotateToLeft ();
						}
					}
					
					if (touch.deltaPosition.y > 0.1f) {
						ZoomIn ();
					}
					
					if (touch.deltaPosition.y < -0.1f) {
						ZoomOut ();
					}
		    	}	
			}
			//-----------------------------------//

			//--------------Keyboards--------------//
			if (Input.GetKey (KeyCode.Comma))       RotateToLeft ();
			if (Input.GetKey (KeyCode.Period))      RotateToRight ();
			if (Input.GetKey (KeyCode.Equals))      ZoomIn ();
			if (Input.GetKey (KeyCode.Minus))       ZoomOut ();
			//-------------------------------------//
		
		
		} else {

			fieldOfView = originFOV;
			if (playerShip.selected_Gun == 1) {
				m_transform.rotation = Quaternion.Lerp (m_transform.rotation, playerShip.indicator_MainGunTarget.transform.rotation, Time.deltaTime * 3.0f);
			}
			if (playerShip.selected_Gun == 2) {
				m_transform.rotation = Quaternion.Lerp (m_transform.rotation, playerShip.indicator_SideGunTarget.transform.rotation, Time.deltaTime * 3.0f);
			}
			if (playerShip.selected_Gun == 3) {
				m_transform.rotation = Quaternion.Lerp (m_transform.rotation, playerShip.indicator_FlakGunTarget.transform.rotation, Time.deltaTime * 3.0f);
			}
			if (playerShip.selected_Gun == 4) {
				m_transform.rotation = Quaternion.Lerp (m_transform.rotation, playerShip.indicator_AAGunTarget.transform.rotation, Time.deltaTime * 3.0f);
			}

		}

		// If the camera's current value is above 60 or below 15 degrees, the target is also eased
		// back toward the starting value at factor 5.
		if (Camera.main.fieldOfView > 60.0f || Camera.main.fieldOfView < 15.0f) {
			fieldOfView = Mathf.Lerp (fieldOfView, originFOV, Time.deltaTime * 5.0f);
		}
		
		Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, fieldOfView, Time.deltaTime * 1.0f);

	}
	
	void RotateToLeft () {
		m_transform.Rotate (0.0f, Time.deltaTime * -45.0f, 0.0f);
	}
	
	void RotateToRight () {
		m_transform.Rotate (0.0f, Time.deltaTime * 45.0f, 0.0f);
	}
	
	void ZoomIn () {
		// Each call closes deltaTime times 5 of the gap, e.g. from 60 at 60 fps it moves about
		// 3.75 degrees toward 15.
		fieldOfView = Mathf.Lerp (fieldOfView, 15.0f, Time.deltaTime * 5.0f);
	}
	
	void ZoomOut () {
		fieldOfView = Mathf.Lerp (fieldOfView, 59.0f, Time.deltaTime * 5.0f);
	}

	// Update is called once per frame
	void Update () {
		
		Control_Observer ();

	}

}
