/*
 * Shows the mission's intro image and text near the top of the screen for 15 seconds, after which
 * the object destroys itself. Both are hidden while the open pause menu sets
 * MissionManager_NE.hide_GUI.
 */
using UnityEngine;

public class MissionIntro_NE : MonoBehaviour {

	private MissionManager_NE missionManager;
	private float introSize;
	public Texture image_MissionIntro;
	private GUIStyle styleIntro;
	private GUIContent contentIntro;
	private Vector2 sizeIntro;
	public string str_MissionIntro;

	
	void Start(){
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
		
		Destroy(gameObject, 15);
		
		Init_GUI();
	}
	
	void Init_GUI(){
		introSize = (Screen.width / 5);
		styleIntro = new GUIStyle();
		styleIntro.richText = true;
		styleIntro.fontSize = Screen.height / 25;
		styleIntro.normal.textColor = Color.red;
		styleIntro.fontStyle = FontStyle.Bold;
		
		// The text size is measured once so the label can be centred on its own width;
		// str_MissionIntro must be set before Start.
		contentIntro = new GUIContent(str_MissionIntro);
		sizeIntro = styleIntro.CalcSize(contentIntro);
	}
	
	void OnGUI(){
		if(!missionManager.hide_GUI){
			GUI.Label(new Rect(Screen.width * 0.5f - introSize * 0.5f, Screen.height * 0.1f, introSize, introSize), image_MissionIntro, styleIntro);
			GUI.Label(new Rect(Screen.width * 0.5f - sizeIntro.x * 0.5f, Screen.height * 0.35f, introSize, introSize), str_MissionIntro, styleIntro);
		}
	}
}
