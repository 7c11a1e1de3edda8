/*
 * Draws a Main Target label and a flag texture over this object's screen position while the client
 * menu is off. Like the target marker, it skips points behind the view object and points whose
 * size_TI square would cross a screen edge. It rebuilds its text style on every GUI call.
 */
using UnityEngine;

public class TargetPositionFlag_NE : MonoBehaviour {

	private Transform pos_View;
	private MissionClientManager_NE missionClient;

	public Texture image_TargetPositionFlag;

	private string str_TargetPositionFlag = "#";

	/// <summary>
	/// Read once in Awake: 1/20 of the screen height, e.g. 54 px at 1080.
	/// </summary>
	private int size_TI;

	void Awake () {
		size_TI = Screen.height /20;
		pos_View       = GameObject.Find ("MissionView_NE").GetComponent<Transform> ();
		missionClient  = GameObject.Find ("MissionClientManager_NE").GetComponent<MissionClientManager_NE> ();
	}
	
	void OnGUI () {
		
		if(!missionClient.menuOn) {
			
			GUIStyle styleInfo           = new GUIStyle ();
			styleInfo.richText           = true;
			styleInfo.fontSize           = Screen.height/45;
			styleInfo.fontStyle          = FontStyle.Bold;
			styleInfo.normal.textColor   = Color.white;
			
			// The label size is measured from the # string, so the Main Target text is shifted
			// left by half that width plus one size_TI, and one size_TI above the flag's centre.
			GUIContent contentDistance   = new GUIContent (str_TargetPositionFlag);
			Vector2 sizeDistance         = styleInfo.CalcSize (contentDistance);
			
			Vector3 screenposition = Camera.main.WorldToScreenPoint (transform.position);
			Vector3 heading        = pos_View.position - transform.position;
			
			if (Vector3.Dot (heading, pos_View.forward) <= 0) {
				
				if (!(screenposition.x < size_TI * 0.5f || screenposition.x > (Screen.width - size_TI * 0.5f)) && !(screenposition.y < size_TI * 0.5f || screenposition.y > (Screen.height - size_TI * 0.5f))) {
					GUI.Label (new Rect (screenposition.x - sizeDistance.x * 0.5f - size_TI * 1.0f, Screen.height - screenposition.y - size_TI * 1.0f, size_TI, size_TI), "Main Target", styleInfo);
					GUI.DrawTexture (new Rect (screenposition.x - size_TI * 0.5f, Screen.height - screenposition.y - size_TI * 0.5f, size_TI, size_TI), image_TargetPositionFlag, ScaleMode.StretchToFill, true, 0);
				}
				
			}   
			
		}
		 
	}
	
	void Update () {
		
		
		
	}
	
}
