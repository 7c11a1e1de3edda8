/*
 * Drives the main menu and the campaign map, both drawn with Unity's immediate-mode GUI. Awake
 * looks up the view transform, the view-action object and the save holder, then seeds
 * missionProcess from the saved mission number. OnGUI draws either a lone skip button or, once
 * onGUI is set, the title plus one of two screens chosen by selectedCampaign: the main menu, or
 * the map with the marker for missionProcess projected from a world point onto the screen. Update
 * sizes that marker, decides from the map and view positions whether markers show, and maps number
 * and function keys to missions 1–15. Picking a marker and pressing combat entry saves that
 * mission and loads its scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class MainClientManager_NE : MonoBehaviour {
	/// <summary>
	/// Transform of the MainView_NE object; Update compares its position with map's to decide
	/// whether mission markers show.
	/// </summary>
	private Transform pos_View;
	/// <summary>
	/// The skip and Next buttons write 4 to its mainViewActionProcess and the campaign button
	/// writes 5; this class never reads it back.
	/// </summary>
	private MainViewAction_NE mainViewAction;
	/// <summary>
	/// Holds the saved mission number; read in Awake, written by combat entry, reset and the debug
	/// keys.
	/// </summary>
	private MainDataManager_NE mainDataManager;
	/// <summary>
	/// World-space anchors for the fifteen mission markers, matched to mission numbers; ViewPos_GUI
	/// projects each one to screen space.
	/// </summary>
	public Transform point_Mission_01;
	public Transform point_Mission_02;
	public Transform point_Mission_03;
	public Transform point_Mission_04;
	public Transform point_Mission_05;
	public Transform point_Mission_06;
	public Transform point_Mission_07;
	public Transform point_Mission_08;
	public Transform point_Mission_09;
	public Transform point_Mission_10;
	public Transform point_Mission_11;
	public Transform point_Mission_12;
	public Transform point_Mission_13;
	public Transform point_Mission_14;
	public Transform point_Mission_15;
	/// <summary>
	/// Screen-space copies of the anchors, refreshed on every OnGUI call while the map screen is
	/// open; x and y are pixels from the bottom-left corner.
	/// </summary>
	Vector3 pos_Mission_01; Vector3 pos_Mission_02; Vector3 pos_Mission_03; Vector3 pos_Mission_04; Vector3 pos_Mission_05;
	Vector3 pos_Mission_06; Vector3 pos_Mission_07; Vector3 pos_Mission_08; Vector3 pos_Mission_09; Vector3 pos_Mission_10;
	Vector3 pos_Mission_11; Vector3 pos_Mission_12; Vector3 pos_Mission_13; Vector3 pos_Mission_14; Vector3 pos_Mission_15;

	/// <summary>
	/// Flipped by the two sound buttons; its only use here is choosing which of them is drawn.
	/// </summary>
	public bool soundOn = true;
	/// <summary>
	/// False shows only the skip button; true shows the title and the menu or map screens. This
	/// class never sets it.
	/// </summary>
	public bool onGUI = false;

	public Texture image_Campaign;
	public Texture image_CombatEntry;
	public Texture image_Loading;
	public Texture image_Mission;
	public Texture image_MainTitle;
	public Texture image_CampaignTitle;
	public Texture image_SoundOn;
	public Texture image_SoundOff;
	public Texture image_Exit;
	public Transform map;
	public Texture image_Skip;

	/// <summary>
	/// 0 is the main menu and 1 the campaign map; no other value draws a screen.
	/// </summary>
	public int selectedCampaign = 0;
	/// <summary>
	/// Set when combat entry is pressed; it hides the entry and Next buttons and shows the loading
	/// image in their place.
	/// </summary>
	private bool missionStarted = false;

	/// <summary>
	/// True while the reset confirmation is open, replacing the reset button with Yes and No.
	/// </summary>
	private bool requestReset = false;

	public Texture image_ResetButton;
	public Texture image_Yes;
	public Texture image_No;
	public Texture image_MainNext;
	public Texture image_MainBack;


	/// <summary>
	/// Mission number whose marker is the only one drawn on the map; any value outside 1–15, such
	/// as one read from the save, draws no marker.
	/// </summary>
	private int missionProcess = 1;
	/// <summary>
	/// Mission picked by clicking its marker; 0 means none, which keeps the combat entry button
	/// hidden.
	/// </summary>
	public int selected_SceneNum = 0;
	/// <summary>
	/// Set by a marker click; it shows the mission label and makes Update enlarge the marker.
	/// </summary>
	private bool missionButtonClicked = false;

	private bool hideClientImages = false;
	/// <summary>
	/// Written every frame by Update from the map and view positions; it gates only the mission
	/// markers.
	/// </summary>
	private bool showMissionButton = false;

	/// <summary>
	/// Init_GUI sets these once, in Awake, so they follow the screen
	/// height at that moment. Only missionButtonSize is recomputed, in Update.
	/// </summary>
	private int titleSize;
	private float buttonSize;
	private float missionButtonSize;


	/// <summary>
	/// Bold white rich-text styles built in Init_GUI; styleInfo uses a larger bold-italic font for
	/// mission labels.
	/// </summary>
	private GUIStyle styleTitle; 
	private GUIStyle styleButton;
	private GUIStyle styleInfo;


	void Awake() {
		// GameObject.Find matches exact object names, so renaming any of these scene objects makes
		// the lookup return null and this line throw.
		pos_View = GameObject.Find("MainView_NE").GetComponent<Transform>();
		mainViewAction = GameObject.Find("MainViewAction_NE").GetComponent<MainViewAction_NE>();
		mainDataManager = GameObject.Find("MainDataManager_NE").GetComponent<MainDataManager_NE>();

		Init_GUI();

		// A saved 0 is treated as mission 1, so such a save still offers the first marker.
		if(mainDataManager.currentMissionNum == 0) {
			missionProcess = 1;
		} else {
			missionProcess = mainDataManager.currentMissionNum;
		}
	}


	void Init_GUI() {
		// Example at 1080 px height: titleSize 360, buttonSize 216, missionButtonSize 108
		// (replaced by Update on the first frame), font sizes 24, 24 and 30, the last from integer
		// division 1080/35.
		titleSize = Screen.height / 3;
		buttonSize = Screen.height * 0.2f;
		missionButtonSize = Screen.height * 0.1f;
		styleTitle = new GUIStyle();
		styleTitle.richText = true;
		styleTitle.fontSize = Screen.height/45;
		styleTitle.normal.textColor = Color.white;
		styleTitle.fontStyle = FontStyle.Bold;

		styleButton = new GUIStyle();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height/45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;

		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height/35;
		styleInfo.normal.textColor = Color.white;
		styleInfo.fontStyle = FontStyle.BoldAndItalic;
	}


	/// <summary>
	/// Uses Camera.main, the camera tagged MainCamera; each result holds pixel x, pixel y counted
	/// from the bottom, and depth in z.
	/// </summary>
	void ViewPos_GUI() {
		pos_Mission_01 = Camera.main.WorldToScreenPoint(point_Mission_01.position);
		pos_Mission_02 = Camera.main.WorldToScreenPoint(point_Mission_02.position);
		pos_Mission_03 = Camera.main.WorldToScreenPoint(point_Mission_03.position);
		pos_Mission_04 = Camera.main.WorldToScreenPoint(point_Mission_04.position);
		pos_Mission_05 = Camera.main.WorldToScreenPoint(point_Mission_05.position);
		pos_Mission_06 = Camera.main.WorldToScreenPoint(point_Mission_06.position);
		pos_Mission_07 = Camera.main.WorldToScreenPoint(point_Mission_07.position);
		pos_Mission_08 = Camera.main.WorldToScreenPoint(point_Mission_08.position);
		pos_Mission_09 = Camera.main.WorldToScreenPoint(point_Mission_09.position);
		pos_Mission_10 = Camera.main.WorldToScreenPoint(point_Mission_10.position);
		pos_Mission_11 = Camera.main.WorldToScreenPoint(point_Mission_11.position);
		pos_Mission_12 = Camera.main.WorldToScreenPoint(point_Mission_12.position);
		pos_Mission_13 = Camera.main.WorldToScreenPoint(point_Mission_13.position);
		pos_Mission_14 = Camera.main.WorldToScreenPoint(point_Mission_14.position);
		pos_Mission_15 = Camera.main.WorldToScreenPoint(point_Mission_15.position);
	}


	void OnGUI() {
		if(!onGUI) {
			// Skip button, placed like the exit and reset buttons: at 1920×1080, x = 1920*14/15 -
			// 54 = 1738 (integer math on the width), y = 1080 - 36 - 54 = 990, 108 px square.
			if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_Skip, styleButton)) {
				mainViewAction.mainViewActionProcess = 4;
			}

		} else {
			// Title is twice titleSize wide and centered horizontally.
			GUI.DrawTexture(new Rect(Screen.width*0.5f - titleSize, Screen.height - Screen.height*0.9f - titleSize*0.42f, titleSize*2, titleSize), image_MainTitle);

			if(selectedCampaign == 0) {
				// Opening the campaign also sets view action 5; the map screen draws from the next
				// GUI pass on.
				if(GUI.Button(new Rect(Screen.width*0.5f - buttonSize, Screen.height - Screen.height*0.1f - buttonSize*0.5f, buttonSize*2, buttonSize), image_Campaign, styleButton)) {
					mainViewAction.mainViewActionProcess = 5;
					selectedCampaign = 1;
				}

				// Exactly one of these two buttons is drawn per pass, both in the same corner, so
				// a click flips soundOn and swaps the image.
				if(soundOn && GUI.Button(new Rect(Screen.width/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_SoundOn, styleButton)) {
					soundOn = false;
				}
				if(!soundOn && GUI.Button(new Rect(Screen.width/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_SoundOff, styleButton)) {
					soundOn = true;
				}

				// Exit button appears only in the Windows player or editor; Exit runs 0.1 s later
				// through Invoke.
				if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
					if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_Exit, styleButton)) {
						Invoke("Exit", 0.1f);
					}
				}
			}

			if(selectedCampaign == 1) {
				// Projection is redone on every GUI pass, and OnGUI can run several times per
				// frame, so markers follow the camera as it moves.
				ViewPos_GUI();

				if(!missionStarted) {
					// Entry needs a picked mission; it saves that number as the current mission
					// before loading, so returning to this menu seeds missionProcess with it.
					if(selected_SceneNum != 0 && GUI.Button(new Rect(Screen.width*0.5f - buttonSize, Screen.height - Screen.height*0.1f - buttonSize*0.5f, buttonSize*2, buttonSize), image_CombatEntry, styleButton)) {
						mainDataManager.currentMissionNum = selected_SceneNum;
						mainDataManager.Save();
						missionStarted = true;
						LoadMissionScene(selected_SceneNum);
					}
				} else {	// Mission loading.....
					// Shown after entry in place of the combat button; clicking it does nothing.
					if(GUI.Button(new Rect(Screen.width*0.5f - buttonSize, Screen.height - Screen.height*0.1f - buttonSize, buttonSize*2, buttonSize), image_Loading, styleButton)) {
					}
				}

				// Only the block matching missionProcess runs, so at most one marker is on screen.
				// y is flipped with Screen.height - pos.y because GUI rects count down from the
				// top: at height 1080, a marker projected at y 300 with size 118.8 gets a top of
				// 1080 - 300 - 59.4 = 720.6.
				if(showMissionButton) {
					if(missionProcess == 1) {
						if(GUI.Button(new Rect(pos_Mission_01.x - missionButtonSize*0.5f, Screen.height - pos_Mission_01.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 1;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							// The label starts one button width left of the marker's center;
							// longer titles below use 1.5 or 1.7 widths instead.
							GUI.Label(new Rect(pos_Mission_01.x - missionButtonSize, Screen.height - pos_Mission_01.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "1. POLISH NAVY RAID", styleInfo);
						}
					}
					
					if(missionProcess == 2) {
						if(GUI.Button(new Rect(pos_Mission_02.x - missionButtonSize*0.5f, Screen.height - pos_Mission_02.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 2;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_02.x - missionButtonSize, Screen.height - pos_Mission_02.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "2. DANZIG FIRE SUPPORT", styleInfo);
						}
					}
					
					if(missionProcess == 3) {
						if(GUI.Button(new Rect(pos_Mission_03.x - missionButtonSize*0.5f, Screen.height - pos_Mission_03.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 3;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_03.x - missionButtonSize, Screen.height - pos_Mission_03.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "3. DANZIG LANDING SUPPORT", styleInfo);
						}
					}
					
					if(missionProcess == 4) {
						if(GUI.Button(new Rect(pos_Mission_04.x - missionButtonSize*0.5f, Screen.height - pos_Mission_04.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 4;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_04.x - missionButtonSize*1.7f, Screen.height - pos_Mission_04.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "4. POLISH REINFORCEMENT LEADING BAND", styleInfo);
						}
					}
					
					if(missionProcess == 5) {
						if(GUI.Button(new Rect(pos_Mission_05.x - missionButtonSize*0.5f, Screen.height - pos_Mission_05.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 5;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_05.x - missionButtonSize, Screen.height - pos_Mission_05.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "5. NOTWEGIAN NAVY RAID", styleInfo);
						}
					}
					
					if(missionProcess == 6) {
						if(GUI.Button(new Rect(pos_Mission_06.x - missionButtonSize*0.5f, Screen.height - pos_Mission_06.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 6;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_06.x - missionButtonSize, Screen.height - pos_Mission_06.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "6. NORWAY PORT ATTACK", styleInfo);
						}
					}
					
					if(missionProcess == 7) {
						if(GUI.Button(new Rect(pos_Mission_07.x - missionButtonSize*0.5f, Screen.height - pos_Mission_07.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 7;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_07.x - missionButtonSize*1.7f, Screen.height - pos_Mission_07.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "7. NORWAY PORT LANDING SUPPORT", styleInfo);
						}
					}
					
					if(missionProcess == 8) {
						if(GUI.Button(new Rect(pos_Mission_08.x - missionButtonSize*0.5f, Screen.height - pos_Mission_08.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 8;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_08.x - missionButtonSize*1.7f, Screen.height - pos_Mission_08.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "8. NOTWEGIAN REINFORCEMENT LEADING BAND", styleInfo);
						}
					}
					
					if(missionProcess == 9) {
						if(GUI.Button(new Rect(pos_Mission_09.x - missionButtonSize*0.5f, Screen.height - pos_Mission_09.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 9;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_09.x - missionButtonSize*1.7f, Screen.height - pos_Mission_09.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "9. ALLIED REINFORCEMENT LEADING BAND", styleInfo);
						}
					}
					
					if(missionProcess == 10) {
						if(GUI.Button(new Rect(pos_Mission_10.x - missionButtonSize*0.5f, Screen.height - pos_Mission_10.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 10;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_10.x - missionButtonSize, Screen.height - pos_Mission_10.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "10. BRITISH NAVY ATTACK", styleInfo);
						}
					}
					
					if(missionProcess == 11) {
						if(GUI.Button(new Rect(pos_Mission_11.x - missionButtonSize*0.5f, Screen.height - pos_Mission_11.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 11;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_11.x - missionButtonSize, Screen.height - pos_Mission_11.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "11. BATTLE OF BRITAIN SUPPORT", styleInfo);
						}
					}
					
					if(missionProcess == 12) {
						if(GUI.Button(new Rect(pos_Mission_12.x - missionButtonSize*0.5f, Screen.height - pos_Mission_12.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 12;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_12.x - missionButtonSize*1.5f, Screen.height - pos_Mission_12.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "12. FORMATIONS OF BOMBER SUPPORT", styleInfo);
						}
					}
					
					if(missionProcess == 13) {
						if(GUI.Button(new Rect(pos_Mission_13.x - missionButtonSize*0.5f, Screen.height - pos_Mission_13.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 13;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_13.x - missionButtonSize, Screen.height - pos_Mission_13.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "13. ATLANTIC BATTLE 1", styleInfo);
						}
					}
					
					if(missionProcess == 14) {
						if(GUI.Button(new Rect(pos_Mission_14.x - missionButtonSize*0.5f, Screen.height - pos_Mission_14.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 14;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_14.x - missionButtonSize, Screen.height - pos_Mission_14.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "14. ATLANTIC BATTLE 2", styleInfo);
						}
					}
					
					if(missionProcess == 15) {
						if(GUI.Button(new Rect(pos_Mission_15.x - missionButtonSize*0.5f, Screen.height - pos_Mission_15.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), image_Mission, styleButton)) {
							selected_SceneNum = 15;
							missionButtonClicked = true;
						}
						if(missionButtonClicked) {
							GUI.Label(new Rect(pos_Mission_15.x - missionButtonSize, Screen.height - pos_Mission_15.y - missionButtonSize*0.5f, missionButtonSize, missionButtonSize), "15. LAST BATTLE", styleInfo);
						}
					}
				}

				// Next returns to the main menu and clears the pick, the marker enlargement and
				// any open reset prompt.
				if(!missionStarted && GUI.Button(new Rect(Screen.width*0.7f - buttonSize*0.5f, Screen.height - Screen.height*0.1f - buttonSize*0.5f, buttonSize, buttonSize), image_MainNext, styleButton)) {
					selectedCampaign = 0;
					missionButtonClicked = false;
					selected_SceneNum = 0;
					requestReset = false;
					mainViewAction.mainViewActionProcess = 4;					
				}



				// Reset takes two clicks: the first only opens the prompt, with Yes one slot to
				// the left and No in the reset button's own slot.
				if(!requestReset) {
					if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_ResetButton, styleButton)) {
						requestReset = true;
					}
				} else {
					if(GUI.Button(new Rect(Screen.width*13/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_Yes, styleButton)) {
						// Sets both the shown mission and the saved one back to 1, drops the picked
						// mission and writes the save file at once.
						missionProcess = 1;
						selected_SceneNum = 0;
						missionButtonClicked = false;
						mainDataManager.currentMissionNum = 1;
						mainDataManager.Save();
						requestReset = false;
					}
					// No closes the prompt without touching saved data.
					if(GUI.Button(new Rect(Screen.width*14/15 - buttonSize*0.25f, Screen.height - Screen.height/30 - buttonSize*0.5f, buttonSize*0.5f, buttonSize*0.5f), image_No, styleButton)) {
						requestReset = false;
					}
				}
			}
		}
	}


	/// <summary>
	/// Maps -1 to the ending scene, 0 to the main menu and 1–15 to the mission scenes; any other
	/// number loads nothing. The checks are independent, but at most one can match. Each name must
	/// be in the build's scene list for LoadScene to find it.
	/// </summary>
	public void LoadMissionScene(int sceneNum) {
		if(sceneNum == -1) {
			SceneManager.LoadScene("MissionEnding_NE");
		}
		if(sceneNum == 0) {
			SceneManager.LoadScene("MainMenu_NE");
		}
		if(sceneNum == 1) { // Mission 1
			SceneManager.LoadScene("Mission_01_NE");
		} 
		if(sceneNum == 2) { // Mission 2
			SceneManager.LoadScene("Mission_02_NE");
		}
		if(sceneNum == 3) { // Mission 3
			SceneManager.LoadScene("Mission_03_NE");
		}
		if(sceneNum == 4) { // Mission 4
			SceneManager.LoadScene("Mission_04_NE");
		}
		if(sceneNum == 5) { // Mission 5
			SceneManager.LoadScene("Mission_05_NE");
		}
		if(sceneNum == 6) { // Mission 6
			SceneManager.LoadScene("Mission_06_NE");
		}
		if(sceneNum == 7) { // Mission 7
			SceneManager.LoadScene("Mission_07_NE");
		}
		if(sceneNum == 8) { // Mission 8
			SceneManager.LoadScene("Mission_08_NE");
		}
		if(sceneNum == 9) { // Mission 9
			SceneManager.LoadScene("Mission_09_NE");
		}
		if(sceneNum == 10) { // Mission 10
			SceneManager.LoadScene("Mission_10_NE");
		}
		if(sceneNum == 11) { // Mission 11
			SceneManager.LoadScene("Mission_11_NE");
		}
		if(sceneNum == 12) { // Mission 12
			SceneManager.LoadScene("Mission_12_NE");
		}
		if(sceneNum == 13) { // Mission 13
			SceneManager.LoadScene("Mission_13_NE");
		}
		if(sceneNum == 14) { // Mission 14
			SceneManager.LoadScene("Mission_14_NE");
		}
		if(sceneNum == 15) { // Mission 15
			SceneManager.LoadScene("Mission_15_NE");
		}
	}


	void Exit() {
		// Ends the process at once rather than through Application.Quit; in the editor the exit
		// button therefore has no effect.
		if(!Application.isEditor) {
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
	}



	void Update () {
		// The marker grows from 11% to 15% of screen height once picked, 118.8 to 162 px at 1080
		// height, overriding the 10% set in Init_GUI.
		if(!missionButtonClicked) {
			missionButtonSize = Screen.height*0.11f;
		} else {
			missionButtonSize = Screen.height*0.15f;
		}

		// The positions become Vector2 for the distance, so z is ignored there, while the angle
		// compares them as directions from the world origin. Example: map (0,0,10) and view
		// (0.1,0,10) give distance 0.1 and angle about 0.57°, so markers show; at view (0.5,0,10)
		// the angle is about 2.86° and they hide.
		if(Vector2.Distance(map.position, pos_View.position) < 1f && Vector3.Angle(map.position, pos_View.position) < 1.1f) {
			showMissionButton = true;
		} else {
			showMissionButton = false;
		}


		// Keys 1–9, 0 and F1–F5 jump to missions 1–15, setting both the held and the shown
		// mission; nothing is written to disk here, only when combat entry or reset later calls
		// Save.
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			mainDataManager.currentMissionNum = 1;
			missionProcess = 1;
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			mainDataManager.currentMissionNum = 2;
			missionProcess = 2;
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			mainDataManager.currentMissionNum = 3;
			missionProcess = 3;
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			mainDataManager.currentMissionNum = 4;
			missionProcess = 4;
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			mainDataManager.currentMissionNum = 5;
			missionProcess = 5;
		}
		if(Input.GetKeyDown(KeyCode.Alpha6)) {
			mainDataManager.currentMissionNum = 6;
			missionProcess = 6;
		}
		if(Input.GetKeyDown(KeyCode.Alpha7)) {
			mainDataManager.currentMissionNum = 7;
			missionProcess = 7;
		}
		if(Input.GetKeyDown(KeyCode.Alpha8)) {
			mainDataManager.currentMissionNum = 8;
			missionProcess = 8;
		}
		if(Input.GetKeyDown(KeyCode.Alpha9)) {
			mainDataManager.currentMissionNum = 9;
			missionProcess = 9;
		}
		if(Input.GetKeyDown(KeyCode.Alpha0)) {
			mainDataManager.currentMissionNum = 10;
			missionProcess = 10;
		}
		if(Input.GetKeyDown(KeyCode.F1)) {
			mainDataManager.currentMissionNum = 11;
			missionProcess = 11;
		}
		if(Input.GetKeyDown(KeyCode.F2)) {
			mainDataManager.currentMissionNum = 12;
			missionProcess = 12;
		}
		if(Input.GetKeyDown(KeyCode.F3)) {
			mainDataManager.currentMissionNum = 13;
			missionProcess = 13;
		}
		if(Input.GetKeyDown(KeyCode.F4)) {
			mainDataManager.currentMissionNum = 14;
			missionProcess = 14;
		}
		if(Input.GetKeyDown(KeyCode.F5)) {
			mainDataManager.currentMissionNum = 15;
			missionProcess = 15;
		}
	}
}
