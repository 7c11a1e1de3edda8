/*
 * Shows the on-screen joystick and button only while the mission runs, the GUI is not hidden and
 * the player ship has a gun selected (selected_Gun not 0); in every other case both objects are
 * deactivated each frame. Start finds both managers by scene name.
 */
using UnityEngine;

public class OnOffController_NE : MonoBehaviour {

	private MissionManager_NE missionManager;
	private Ctrl_PlayerShip_NE playerShip;

	public GameObject joystick;
	public GameObject button;

	// Use this for initialization
	void Start () {
		missionManager = GameObject.Find ("MissionManager_NE").GetComponent<MissionManager_NE> ();
		playerShip     = GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (!missionManager.missionFinished) {

			if (!missionManager.hide_GUI) {
			
				if (playerShip.selected_Gun != 0) {
					joystick.SetActive (true);
					button.SetActive (true);
				} else {
					joystick.SetActive (false);
					button.SetActive (false);
				}

			} else {
				
				joystick.SetActive (false);
				button.SetActive (false);

			}

		} else {

			joystick.SetActive (false);
			button.SetActive (false);

		}

	}
}
