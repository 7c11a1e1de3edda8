using UnityEngine;
using UnityEngine.SceneManagement;

public class MainBGM_NE : MonoBehaviour {

	public AudioClip clip_SoundBGM;
	AudioSource source_SoundBGM;

	MainClientManager_NE mainClient;

	public int signal_ForIntro;

	// Use this for initialization
	void Awake () {
		// GetComponent
		source_SoundBGM = GetComponent<AudioSource> ();

		// Initial Setting - Sound
		source_SoundBGM.clip = clip_SoundBGM;
		source_SoundBGM.volume = 1f;
		source_SoundBGM.loop = true;
		source_SoundBGM.Play ();

		// mainClient is only looked up when signal_ForIntro is 0, and Update checks the same flag
		// before using it.
		if (signal_ForIntro == 0) {
			// initial setting
			mainClient = GameObject.Find ("MainClientManager_NE").GetComponent<MainClientManager_NE> ();
		}

	}
	
	// Update is called once per frame
	void Update () {

		if (signal_ForIntro == 0) {
			// Muting by volume keeps the loop playing, so turning sound back on resumes it without
			// restarting.
			if (mainClient.soundOn) {
				source_SoundBGM.volume = 1f;
			} else {
				source_SoundBGM.volume = 0f;
			}
		}
		
	}
}
