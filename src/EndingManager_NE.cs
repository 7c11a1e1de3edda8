/*
 * Draws an exit button on the ending screen; pressing it loads the main menu, resets the stored
 * mission number to 1 and saves through the MainDataManager_NE found in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class EndingManager_NE : MonoBehaviour {

	MainDataManager_NE mainDataManager;

	public Texture image_Exit;
	GUIStyle styleButton;
	float buttonSize;

	// Use this for initialization
	void Start () {
		mainDataManager = GameObject.Find ("MainDataManager_NE").GetComponent<MainDataManager_NE> ();

		Init_GUI ();
	}

	void Init_GUI(){
		buttonSize = Screen.height * 0.09f;
		styleButton = new GUIStyle ();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height / 45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;
	}

	void OnGUI(){

		if (
			GUI.Button (new Rect (Screen.width * 0.9f, Screen.height - Screen.height * 0.1f - buttonSize * 0.5f, buttonSize, buttonSize), image_Exit, styleButton)) {
			LoadScene ();
		}
	}

	void LoadScene(){
		SceneManager.LoadScene ("MainMenu_NE");

		mainDataManager.currentMissionNum = 1;
		mainDataManager.Save ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
