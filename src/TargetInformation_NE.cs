/*
 * Draws an on-screen marker for a gun's target indicator, labelled with its distance from the ship
 * and a left or right bearing, and keeps main and side gun indicators on the ground. Start finds
 * the view and mission manager by scene name and takes the player ship component from the assigned
 * ship. OnGUI draws only while the mission runs with the GUI shown, and only for points in front
 * of the view, fully on screen and more than 10 units from the view.
 */
using UnityEngine;

public class TargetInformation_NE : MonoBehaviour {
	
	private Transform pos_View;
	private Transform m_transform;
	private MissionManager_NE missionManager;
	
	private GUIStyle styleInfo;
	private GUIContent contentDistance;
	private GUIContent contentRotation;
	private Vector2 sizeDistance;
	private Vector2 sizeRotation;
	private RaycastHit hit;
	
	/// <summary>
	/// Init_GUI reads Screen.height once: 1/15 of the height, e.g. 72 px
	/// at 1080.
	/// </summary>
	private int size_TI;
	
	private string str_Distance = string.Empty;
	private string str_Rotation = string.Empty;
	
	public bool isMainGunIndicator;
	public bool isSideGunIndicator;
	public bool isFlakGunIndicator;
	public bool isAAGunIndicator;
	
	public Transform ship;
	public Texture image_TargetHere;
	
	private Ctrl_PlayerShip_NE playerShip;
	
	private string str_ShipLR = string.Empty;

	private Vector3 landPosition = new Vector3 ();
	
	// Use this for initialization
	void Start () {
		m_transform = transform;
		pos_View = GameObject.Find ("MissionView_NE").GetComponent<Transform> ();
		missionManager = GameObject.Find ("MissionManager_NE").GetComponent<MissionManager_NE> ();
		playerShip = ship.gameObject.GetComponent<Ctrl_PlayerShip_NE>();
		Init_GUI ();
	}
	
	void Init_GUI () {
		size_TI = Screen.height /15;
		styleInfo                = new GUIStyle ();
		styleInfo.richText       = true;
		styleInfo.fontSize       = Screen.height/45;
		styleInfo.normal.textColor = Color.gray;
		styleInfo.fontStyle      = FontStyle.Bold;
	}
	
	void OnGUI () { 
		
		if (!missionManager.missionFinished) {
			if (!missionManager.hide_GUI) {
				
				Vector3 screenposition = Camera.main.WorldToScreenPoint (transform.position);
				
				// heading runs from the marker to the view, so a dot product of zero or less with
				// the view's forward means the marker is not behind it; screen projection alone
				// would also map points that lie behind.
				Vector3 heading = pos_View.position - transform.position;
				
				if (Vector3.Dot (heading, pos_View.forward) <= 0) {
					
					// The centre must stay half a size_TI from every edge, e.g. 36 pixels when
					// size_TI is 72; screen y counts from the bottom, hence Screen.height minus y
					// when drawing.
					if (!(screenposition.x < (size_TI / 2) || screenposition.x > (Screen.width - (size_TI / 2))) && !(screenposition.y < (size_TI / 2) || screenposition.y > (Screen.height - (size_TI / 2)))) {
						
						if (Vector3.Distance (transform.position, pos_View.position) > 10) {
							
							// Distance is taken from the ship, not from the view, and truncated to
							// whole metres, e.g. 153.9 becomes 153m.
							str_Distance = ((int)Vector3.Distance (transform.position, ship.position)).ToString () + "m";
							contentDistance = new GUIContent (str_Distance);
							sizeDistance = styleInfo.CalcSize (contentDistance);
							
							// When neither side flag is set the letter falls back to L, and when
							// both are set R wins because it is checked later.
							if (isMainGunIndicator) {
								if (playerShip.mainTargetIsLeft) {
									str_ShipLR = "L";
								}
								if (playerShip.mainTargetIsRight) {
									str_ShipLR = "R";
								}
								if (!playerShip.mainTargetIsLeft && !playerShip.mainTargetIsRight) {
									str_ShipLR = "L";
								}
							}
							if (isSideGunIndicator) {
								if (playerShip.sideTargetIsLeft) {
									str_ShipLR = "L";
								}
								if (playerShip.sideTargetIsRight) {
									str_ShipLR = "R";
								}
								if (!playerShip.sideTargetIsLeft && !playerShip.sideTargetIsRight) {
									str_ShipLR = "L";
								}
							}
							if (isFlakGunIndicator) {
								if (playerShip.flakTargetIsLeft) {
									str_ShipLR = "L";
								}
								if (playerShip.flakTargetIsRight) {
									str_ShipLR = "R";
								}
								if (!playerShip.flakTargetIsLeft && !playerShip.flakTargetIsRight) {
									str_ShipLR = "L";
								}
							}
							if (isAAGunIndicator) {
								if (playerShip.aaTargetIsLeft) {
									str_ShipLR = "L";
								}
								if (playerShip.aaTargetIsRight) {
									str_ShipLR = "R";
								}
								if (!playerShip.aaTargetIsLeft && !playerShip.aaTargetIsRight) {
									str_ShipLR = "L";
								}
							}
							
							// Vector3.Angle is unsigned, 0 to 180, so only the letter gives the
							// side, e.g. R30 for a target 30 degrees off the bow.
							str_Rotation = str_ShipLR + ((int)Vector3.Angle (transform.position - ship.position, ship.forward)).ToString ();
							contentRotation = new GUIContent (str_Rotation);
							sizeRotation = styleInfo.CalcSize (contentRotation);
							
							GUI.DrawTexture (new Rect (screenposition.x - size_TI * 0.5f, Screen.height - screenposition.y - size_TI * 0.5f, size_TI, size_TI), image_TargetHere, ScaleMode.StretchToFill, true, 0);
							GUI.Label (new Rect (screenposition.x - sizeDistance.x * 0.5f, Screen.height - screenposition.y + size_TI * 0.7f, size_TI, size_TI), str_Distance, styleInfo);
							GUI.Label (new Rect (screenposition.x - sizeRotation.x * 0.5f, Screen.height - screenposition.y + size_TI * 0.3f, size_TI, size_TI), str_Rotation, styleInfo);
						}
					}
				}   
			}
		}   

	}
	
	void AttachToLand () {
		// With unit scale the ray starts 1350 above the indicator and 0.1 ahead of it, and its
		// 1500 length reaches 150 below it.
		if (Physics.Raycast (m_transform.TransformPoint (Vector3.forward * 0.1f + Vector3.up * 1350), m_transform.up * -1.0f, out hit, 1500)) {
			if(hit.collider.gameObject.CompareTag("Land")) { 
				landPosition.x = m_transform.position.x;
				landPosition.y = hit.point.y;
				landPosition.z = m_transform.position.z;

				// Only Land hits at or above height zero move the indicator, and only its height
				// changes.
				if (landPosition.y >= 0.0f) {
					m_transform.position = landPosition;
				}
			}
		}
	}
	
	void Update () {
		
		if (isMainGunIndicator || isSideGunIndicator) {
			AttachToLand ();
		}
		
	}
	
}
