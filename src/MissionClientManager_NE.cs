/*
 * Runs the in-mission pause menu and the end-of-mission confirm button. While the mission runs, it
 * toggles the public menuOn flag, which turret icons check. On every GUI pass it also writes
 * MissionManager_NE.hide_GUI, so intro text hides while the menu is open. Once the mission is
 * finished, confirming a victory saves the next mission number to MainDataManager_NE and loads
 * that mission, or the ending scene after the final mission. Confirming a defeat returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Diagnostics;

public class MissionClientManager_NE : MonoBehaviour{
	
	private MissionManager_NE missionManager;
	private MainDataManager_NE mainData;
	public bool menuOn;
	public Texture image_Menu;
	public Texture image_MainTitle;
	public Texture image_ReturnButton;
	public Texture image_RestartButton;
	public Texture image_HomeButton;
	public Texture image_ExitButton;
	public Texture image_ConfirmButton;
	
	private GUIStyle styleButton;
	private float menuButtonSize;
	private float buttonSize;
	
	
	void Awake(){
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
		mainData = GameObject.Find("MainDataManager_NE").GetComponent<MainDataManager_NE>();
		
		Init_GUI();
		
		GC.Collect();
	}
	
	void Init_GUI(){
		
		// Integer division happens before the float conversion: at 1920 px wide the menu button is
		// 128 px tall and 256 px wide.
		menuButtonSize = (Screen.width / 15);
		buttonSize = (Screen.width / 7);
		styleButton = new GUIStyle();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height / 45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;
		
	}
	
	void OnGUI(){
		
		if(!missionManager.missionFinished){
			if(!menuOn){
				
				//Menu Button
				if(GUI.Button(new Rect(Screen.width * 14 / 15 - menuButtonSize * 0.5f, Screen.height / 30, menuButtonSize * 2, menuButtonSize), image_Menu, styleButton)){
					menuOn = true;
				}
				
				// Written on every OnGUI call rather than on toggle, so hide_GUI follows menuOn
				// while the mission runs; after the mission finishes it keeps its last value.
				missionManager.hide_GUI = false;
				
			}else{
				
				GUI.DrawTexture(new Rect(Screen.width * 0.5f - buttonSize * 1.5f, Screen.height * 0.01f, buttonSize * 3f, buttonSize * 1.5f), image_MainTitle);
				
				//Return Menu
				if(GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.3f, buttonSize, buttonSize * 0.5f), image_ReturnButton, styleButton)){
					menuOn = false;
				}
				
				//Reload Mission
				if(GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.45f, buttonSize, buttonSize * 0.5f), image_RestartButton, styleButton)){
					LoadMissionScene(missionManager.mission_ID);
				}
				
				
				
				//Home
				if(GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.6f, buttonSize, buttonSize * 0.5f), image_HomeButton, styleButton)){
					SceneManager.LoadScene("MainMenu_NE");
				}
				
				
				//Exit
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
					if(GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.75f, buttonSize, buttonSize * 0.5f), image_ExitButton, styleButton)){
						ExitGame();
					}
				}
				
				
				missionManager.hide_GUI = true;
			}
		}else{
			if(GUI.Button(new Rect(Screen.width * 0.5f - buttonSize * 0.5f, Screen.height * 0.6f, buttonSize, buttonSize * 0.5f), image_ConfirmButton, styleButton)){
				// While missionStatus is still 0, the confirm button does nothing.
				if(missionManager.missionStatus == 1){
					
					if(missionManager.isFinalMission){
						
						// After the final mission, saved progress resets to mission 1 before the
						// ending scene loads.
						mainData.currentMissionNum = 1;
						mainData.Save();
						
						LoadMissionScene(-1);
					}else{
						
						// Example: finishing mission 4 saves 5 and loads Mission_05_NE.
						mainData.currentMissionNum = missionManager.mission_ID + 1;
						mainData.Save();
						
						LoadMissionScene(missionManager.mission_ID + 1);
					}
				}
				
				if(missionManager.missionStatus == -1){
					LoadMissionScene(0);
				}
			}
		}
		
	}
	
	/// <summary>
	/// -1 loads the ending, 0 the main menu and 1 to 15 the matching mission scene; any other
	/// number loads nothing. Scene names must match the build settings exactly.
	/// </summary>
	public void LoadMissionScene(int sceneNum){
		
		if(sceneNum == -1){
			SceneManager.LoadScene("MissionEnding_NE");
		}
		
		if(sceneNum == 0){
			SceneManager.LoadScene("MainMenu_NE");
		}
		
		//Chapter 1
		if(sceneNum == 1){
			SceneManager.LoadScene("Mission_01_NE");
		}
		if(sceneNum == 2){
			SceneManager.LoadScene("Mission_02_NE");
		}
		if(sceneNum == 3){
			SceneManager.LoadScene("Mission_03_NE");
		}
		if(sceneNum == 4){
			SceneManager.LoadScene("Mission_04_NE");
		}
		if(sceneNum == 5){
			SceneManager.LoadScene("Mission_05_NE");
		}
		

		//Chapter 2
		if(sceneNum == 6){
			SceneManager.LoadScene("Mission_06_NE");
		}
		if(sceneNum == 7){
			SceneManager.LoadScene("Mission_07_NE");
		}
		if(sceneNum == 8){
			SceneManager.LoadScene("Mission_08_NE");
		}
		if(sceneNum == 9){
			SceneManager.LoadScene("Mission_09_NE");
		}
		
		//Chapter 3
		if(sceneNum == 10){
			SceneManager.LoadScene("Mission_10_NE");
		}
		if(sceneNum == 11){
			SceneManager.LoadScene("Mission_11_NE");
		}
		if(sceneNum == 12){
			SceneManager.LoadScene("Mission_12_NE");
		}
		if(sceneNum == 13){
			SceneManager.LoadScene("Mission_13_NE");
		}
		if(sceneNum == 14){
			SceneManager.LoadScene("Mission_14_NE");
		}
		
		
		if(sceneNum == 15){
			SceneManager.LoadScene("Mission_15_NE");
		}
	}
	
	/// <summary>
	/// Kills the process directly on an Android device; on iOS and in the editor it returns without
	/// effect.
	/// </summary>
	private void ExitGame(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			if(Application.platform == RuntimePlatform.Android){
				if (!Application.isEditor){ 
					Process.GetCurrentProcess().Kill();
				}
			}
		}
	}
	
	void Update(){
		
	}
}
