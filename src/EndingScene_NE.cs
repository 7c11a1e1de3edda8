/*
 * Adds up frame time and, once more than 12 seconds pass, loads the main menu scene; signal_Stop
 * then blocks repeat loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingScene_NE : MonoBehaviour {

	float timeEnding;
	int signal_Stop;

	float waitEnding = 12;

	void Ending () {

		if (signal_Stop == 0) {
			timeEnding += Time.deltaTime;
			if (timeEnding > waitEnding) {
				SceneManager.LoadScene ("MainMenu_NE");
				timeEnding = 0;
				signal_Stop = 1;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Ending ();
	}
}
