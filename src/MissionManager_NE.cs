/*
 * Holds the mission state that other scripts read: mission_ID, missionPoints, missionStatus,
 * missionFinished and hide_GUI. Five seconds after Start it begins checking each frame whether the
 * mission has ended, and OnGUI then shows the victory or defeat image.
 */
using UnityEngine;

public class MissionManager_NE : MonoBehaviour {

	public int mission_ID;
	public bool isFinalMission;
	
	public int missionPoints;
	public bool missionFinished = false;
	public int missionStatus = 0;		//0 = NOT Finished, 1 = Victory, -1 = Defeat
	public bool hide_GUI;
	
	public Texture image_Victory;
	public Texture image_Defeat;
	
	private float statusSize;
	private GUIStyle styleStatus;
	private GUIContent contentVictory;
	private GUIContent contentDefeat;
	private Vector2 sizeVictory;
	private Vector2 sizeDefeat;
	
	private bool missionReady = false;

	
	void Start(){
		// Invoked by method name, so renaming MissionReady breaks this without a compile error.
		// The delay stops a missionPoints of zero from ending the mission in its first five
		// seconds.
		Invoke("MissionReady", 5);
		Init_GUI();
	}
	
	void Init_GUI(){
		statusSize = (Screen.width * 0.3f);
		styleStatus = new GUIStyle();
		styleStatus.richText = true;
		styleStatus.fontSize = Screen.height / 25;
		styleStatus.fontStyle = FontStyle.Bold;
	}
	
	void OnGUI(){
		if(missionFinished == true){
			if(missionStatus == 1){
				GUI.Label(new Rect(Screen.width * 0.5f - statusSize * 0.5f, Screen.height * 0.1f, statusSize, statusSize), image_Victory, styleStatus);
			}
			if(missionStatus == -1){
				GUI.Label(new Rect(Screen.width * 0.5f - statusSize * 0.5f, Screen.height * 0.1f, statusSize, statusSize), image_Defeat, styleStatus);
			}
		}
	}
	
	void MissionReady(){
		missionReady = true;
	}
	
	void MissionStatusIdentifier(){
		
		// Reaching zero or fewer points counts as victory, unless a defeat (-1), which must be
		// set from outside, came first.
		if(missionPoints <= 0 && missionStatus == 0){
			missionStatus = 1;
		}
		
		//PlayerDefeated
		if(missionStatus == -1){
			missionFinished = true;
		}
		
		//PlayerVictory
		if(missionStatus == 1){
			missionFinished = true;
		}
	}
	
	void Update(){
		if(missionReady){
			MissionStatusIdentifier();
		}
		
		// F3 and F4 force victory or defeat at once, even during the start delay.
		if(Input.GetKeyDown(KeyCode.F3)){
			missionFinished = true;
			missionStatus = 1;
		}
		
		if(Input.GetKeyDown(KeyCode.F4)){
			missionFinished = true;
			missionStatus = -1;
		}
	}
	
}
