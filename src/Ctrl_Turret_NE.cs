/*
 * Drives one turret of the player's ship. Each frame it turns the turret base and tilts its gun
 * axis toward the target point that the parent Ctrl_PlayerShip_NE exposes for this gun type. It
 * also counts down a random reload and spawns shells and smoke once reload, aim and the ship's
 * fire flag for that type all agree. Ammo counters live on the ship, so every turret of a type
 * draws from one shared stock. The is*Gun flags pick the type, and isLeftSide/isRightSide pick
 * which side-target flags the turret answers to. OnGUI draws a status icon over the turret for the
 * selected gun type, hidden once the mission is over or the pause menu is open.
 */
using UnityEngine;

public class Ctrl_Turret_NE : MonoBehaviour {

	private Ctrl_PlayerShip_NE playerShip;
	
	/// <summary>
	/// Set only in ConfirmAimReady, so while the ship's aimTarget is off it keeps its last value,
	/// and FireMission still reads it.
	/// </summary>
	private bool turretAimReady;
	public GameObject HE;
	public GameObject muzzleSmoke;
	public bool isMainGun;
	public bool isSideGun;
	public bool isFlakGun;
	public bool isAAGun;
	public bool isMultipleRocketLauncher;
	
	public bool isLeftSide;
	public bool isRightSide;
	
	public Transform direction_Forward; 
	public Transform direction_Backward;
	/// <summary>
	/// Reference points around the turret: whichever of point_Left/point_Right (or
	/// point_Down/point_Up) is nearer the target decides which way the turret turns.
	/// </summary>
	public Transform point_Left;
	public Transform point_Right;
	public Transform point_Down;
	public Transform point_Up;
	/// <summary>
	/// The elevating part; RotateToTarget tilts it about its local X axis while the turret itself
	/// turns about Y.
	/// </summary>
	public Transform axis_Gun;
	
	public Transform point_MuzzleL;
	public Transform point_MuzzleR;
	public Transform point_MuzzleL2;
	public Transform point_MuzzleR2;
	
	private MissionManager_NE missionManager;
	private MissionClientManager_NE missionClient;
	private Transform pos_View;
	private Transform m_transform;

	public Texture image_TurretStatus_NotReady;
	public Texture image_TurretStatus_InMission;
	
	private GUIStyle styleInfo;
	private GUIContent contentDistance;
	private GUIContent contentRotation;
	private Vector2 sizeDistance;
	private Vector2 sizeRotation;
	/// <summary>
	/// These sizes are captured once in Init_GUI, so the icon layout does not follow
	/// later resolution or orientation changes.
	/// </summary>
	private int size_TI;
	private float screenWidth;
	private float screenHeight;
	
	/// <summary>
	/// Reload timer: time_FireReady counts up to wait_FireReady, then fireReady is set and the
	/// timer restarts from zero.
	/// </summary>
	private float time_FireReady;
	private float wait_FireReady;
	private bool fireReady;
	/// <summary>
	/// Raised 1.5 s before fireReady, for main and side guns only, and read by OnGUI to drop the
	/// not-ready icon.
	/// </summary>
	private bool fireReadyForMainGun;
	private bool fireReadyForSideGun;
	
	/// <summary>
	/// Post-shot cooldown of the main gun: while mainGunReady is false the gun axis eases back to
	/// the turret's orientation and AimMainTarget stops turning it. Starting true lets the first
	/// shot go without it.
	/// </summary>
	private float time_MainGunReady;
	private float wait_MainGunReady;
	private bool mainGunReady = true;
	
	
	void Start(){
		
		// Searches up the hierarchy, so the turret must sit under the ship object; every later
		// method reads from playerShip.
		playerShip = gameObject.GetComponentInParent<Ctrl_PlayerShip_NE>();
		
		// Looked up by exact object name; if one of these objects is missing from the scene, Find
		// returns null and the GetComponent call throws.
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
		missionClient = GameObject.Find("MissionClientManager_NE").GetComponent<MissionClientManager_NE>();
		pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();
		
		m_transform = transform;
		
		// Init_GUI reads the screen size here, once.
		Init_Values();
		Init_GUI();
		
	}
	
	/// <summary>
	/// Each set flag overwrites wait_FireReady, so with several flags the last matching block wins.
	/// A multiple rocket launcher side gun reloads in 1.5 to 2 s instead of 7 to 9 s.
	/// </summary>
	void Init_Values(){
		
		if(isMainGun){
			wait_FireReady = Random.Range(10f, 12f);
			// Example: an 11 s reload gives a 5.5 s post-shot cooldown.
			wait_MainGunReady = wait_FireReady * 0.5f;
		}
		if(isSideGun){
			wait_FireReady = Random.Range(7f, 9f);
			if(isMultipleRocketLauncher){
				wait_FireReady = Random.Range(1.5f, 2f);
			}
		}
		if(isFlakGun){
			wait_FireReady = Random.Range(2f, 3f);
		}
		if(isAAGun){
			wait_FireReady = Random.Range(0.2f, 0.7f);
		}
	}
	
	void Init_GUI(){
		// Integer division: at 1080 px tall the icon is 43 px square.
		size_TI = Screen.height / 25;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 55;
		styleInfo.normal.textColor = Color.red;
		styleInfo.fontStyle = FontStyle.Bold;
	}
	
	void OnGUI(){
		
		if(!(	missionManager.missionFinished || missionClient.menuOn	)){
			
			// Screen points have their origin at bottom-left while GUI rects start top-left, so
			// the icon rects below flip y with screenHeight - y and place the icon one size above
			// the turret's point.
			Vector3 mainScreenPos = Camera.main.WorldToScreenPoint(transform.position);
			
			Vector3 posForDot = pos_View.position - transform.position;
			
			// Draws only when the turret is level with or ahead of pos_View along its forward
			// axis, since WorldToScreenPoint also gives mirrored positions for points behind the
			// camera.
			if(Vector3.Dot(posForDot, pos_View.forward) <= 0){
				
				//Mask
				if(mainScreenPos.x >= size_TI * 0.5f && mainScreenPos.x <= screenWidth - size_TI * 0.5f && mainScreenPos.y >= size_TI * 0.5f && mainScreenPos.y <= screenHeight - size_TI * 0.5f){
					
					//MainGun
					if(isMainGun && playerShip.selected_Gun == 1){
						// Main and side guns show the not-ready icon until their pre-ready flag is
						// raised. After that they show the in-mission icon only while the ship's
						// fire flag for that type is on, and nothing otherwise.
						if(!fireReadyForMainGun){
							GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_NotReady);
						}else{
							if(playerShip.fire_MainGun){
								GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_InMission);
							}
						}
					}
					
					//SideGun
					if(isSideGun && playerShip.selected_Gun == 2){
						if(!fireReadyForSideGun){
							GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_NotReady);
						}else{
							if(playerShip.fire_SideGun){
								GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_InMission);
							}
						}
					}
					
					//FlakGun
					if(isFlakGun && playerShip.selected_Gun == 3){
						// Flak and AA guns have no not-ready icon; only the firing state is shown.
						if(playerShip.fire_FlakGun){
							GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_InMission);
						}
					}
					
					//AAGun
					if(isAAGun && playerShip.selected_Gun == 4){
						if(playerShip.fire_AAGun){
							GUI.DrawTexture(new Rect(mainScreenPos.x - size_TI * 0.5f, screenHeight - mainScreenPos.y - size_TI, size_TI, size_TI), image_TurretStatus_InMission);
						}
					}
					
				}
			}
		}
		
	}
	
	/// <summary>
	/// Turns only for the side on which the ship reports a target. The main gun turns regardless of
	/// side, but not during its post-shot cooldown. Aim readiness is re-evaluated on every call.
	/// </summary>
	void AimMainTarget(){
		
		if(isMainGun && mainGunReady){
			RotateToTarget();
		}
		if(isSideGun){
			if(isLeftSide && playerShip.sideTargetIsLeft){
				RotateToTarget();
			}
			if(isRightSide && playerShip.sideTargetIsRight){
				RotateToTarget();
			}
		}
		if(isFlakGun){
			if(isLeftSide && playerShip.flakTargetIsLeft){
				RotateToTarget();
			}
			if(isRightSide && playerShip.flakTargetIsRight){
				RotateToTarget();
			}
		}
		if(isAAGun){
			if(isLeftSide && playerShip.aaTargetIsLeft){
				RotateToTarget();
			}
			if(isRightSide && playerShip.aaTargetIsRight){
				RotateToTarget();
			}
		}
		
		ConfirmAimReady();
	}
	
	/// <summary>
	/// Main and side guns compare the base's forward with the full 3D direction to the target, with
	/// a 1 degree tolerance. Flak and AA use the gun axis forward with 10 and 15 degrees, so they
	/// fire while still tracking.
	/// </summary>
	void ConfirmAimReady(){
		
		if(isMainGun){
			if(Vector3.Angle(playerShip.point_MainTarget.position - m_transform.position, m_transform.forward) < 1f){
				turretAimReady = true;
			}else{
				turretAimReady = false;
			}
		}
		if(isSideGun){
			if(Vector3.Angle(playerShip.point_SideTarget.position - m_transform.position, m_transform.forward) < 1f){
				turretAimReady = true;
			}else{
				turretAimReady = false;
			}
		}
		if(isFlakGun){
			if(Vector3.Angle(playerShip.point_FlakTarget.position - m_transform.position, axis_Gun.forward) < 10f){
				turretAimReady = true;
			}else{
				turretAimReady = false;
			}
		}
		if(isAAGun){
			if(Vector3.Angle(playerShip.point_AATarget.position - m_transform.position, axis_Gun.forward) < 15f){
				turretAimReady = true;
			}else{
				turretAimReady = false;
			}
		}
		
	}
	
	/// <summary>
	/// Traverse turns at a fixed rate toward whichever side point is nearer the target: 10, 15, 20
	/// or 25 degrees/s for main, side, flak or AA. It stops only when both distances are exactly
	/// equal, so near alignment it can flip direction from frame to frame.
	/// </summary>
	void RotateToTarget(){
		
		if(isMainGun){
			
			if(Vector3.Distance(playerShip.point_MainTarget.position, point_Left.position) < Vector3.Distance(playerShip.point_MainTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * -10, 0);
			}
			if(Vector3.Distance(playerShip.point_MainTarget.position, point_Left.position) > Vector3.Distance(playerShip.point_MainTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * 10, 0);
			}
			
			//marrangun axis_Gun
			if(Vector3.Angle(m_transform.up, axis_Gun.forward) <= 100f && Vector3.Angle(m_transform.up, axis_Gun.forward) >= 55f && mainGunReady){
				// Main gun elevation does not read the target. It climbs at 3 degrees/s while the
				// gun sits 55 to 100 degrees from the turret's up, that is from 10 degrees below
				// to 35 above horizontal, and otherwise eases back toward the turret's
				// orientation.
				axis_Gun.Rotate(Time.deltaTime * -3, 0 ,0);
			}else{
				// A lerp factor of Time.deltaTime * 0.1 is about 0.0017 per frame at 60 fps, so
				// the return is slow.
				axis_Gun.rotation = Quaternion.Lerp(axis_Gun.rotation, m_transform.rotation, Time.deltaTime * 0.1f);
			}
			
		}
		
		if(isSideGun){
			
			if(Vector3.Distance(playerShip.point_SideTarget.position, point_Left.position) < Vector3.Distance(playerShip.point_SideTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * -15, 0);
			}
			if(Vector3.Distance(playerShip.point_SideTarget.position, point_Left.position) > Vector3.Distance(playerShip.point_SideTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * 15, 0);
			}

			//marrangun axis_Gun
			if(Vector3.Angle(m_transform.up, axis_Gun.forward) <= 100f && Vector3.Angle(m_transform.up, axis_Gun.forward) >= 65f){
				// Side gun: the same scheme with a 65 degree limit (up to 25 degrees above
				// horizontal) and 2.5 degrees/s.
				axis_Gun.Rotate(Time.deltaTime * -2.5f, 0 ,0);
				
			}else{
				axis_Gun.rotation = Quaternion.Lerp(axis_Gun.rotation, m_transform.rotation, Time.deltaTime * 0.1f);
			}
		}
		
		if(isFlakGun){
			
			if(Vector3.Distance(playerShip.point_FlakTarget.position, point_Left.position) < Vector3.Distance(playerShip.point_FlakTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * -20, 0);
			}
			if(Vector3.Distance(playerShip.point_FlakTarget.position, point_Left.position) > Vector3.Distance(playerShip.point_FlakTarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * 20, 0);
			}

			//marrangun axis_Gun
			if(Vector3.Angle(transform.up, axis_Gun.forward) <= 95f){
				// The flak gun follows the target in elevation at 10 degrees/s from the
				// point_Down/point_Up distances while it is no more than 5 degrees below
				// horizontal. Past that it lerps back at the faster rate of Time.deltaTime.
				if(Vector3.Distance(playerShip.point_FlakTarget.position, point_Down.position) < Vector3.Distance(playerShip.point_FlakTarget.position, point_Up.position)){
					axis_Gun.Rotate(Time.deltaTime * 10, 0, 0);
				}
				if(Vector3.Distance(playerShip.point_FlakTarget.position, point_Down.position) > Vector3.Distance(playerShip.point_FlakTarget.position, point_Up.position)){
					axis_Gun.Rotate(Time.deltaTime * -10, 0, 0);
				}
			}else{
				axis_Gun.rotation = Quaternion.Lerp(axis_Gun.rotation, m_transform.rotation, Time.deltaTime * 1f);
			}
			
		}
		
		if(isAAGun){

			if(Vector3.Distance(playerShip.point_AATarget.position, point_Left.position) < Vector3.Distance(playerShip.point_AATarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * -25, 0);
			}
			if(Vector3.Distance(playerShip.point_AATarget.position, point_Left.position) > Vector3.Distance(playerShip.point_AATarget.position, point_Right.position)){
				m_transform.Rotate(0, Time.deltaTime * 25, 0);
			}
			
			//marrangun axis_Gun
			if(Vector3.Distance(playerShip.point_AATarget.position, point_Down.position) < Vector3.Distance(playerShip.point_AATarget.position, point_Up.position)){
				// AA elevation has no angle limit.
				axis_Gun.Rotate(Time.deltaTime * 15, 0, 0);
			}
			if(Vector3.Distance(playerShip.point_AATarget.position, point_Down.position) > Vector3.Distance(playerShip.point_AATarget.position, point_Up.position)){
				axis_Gun.Rotate(Time.deltaTime * -15, 0, 0);
			}
			
		}		
	}
	
	/// <summary>
	/// Update calls this every frame for main and side guns, but for flak and AA only while a
	/// target is on their side, so their reload advances only then. The timer stops while fireReady
	/// is true and starts again after a shot clears it.
	/// </summary>
	void FireMission(){
		
		if(!fireReady){
			time_FireReady += Time.deltaTime;
			
			// Example: with a 10 s wait, the icon flag rises after 8.5 s and fireReady just after
			// 10 s.
			if(isMainGun && time_FireReady > wait_FireReady - 1.5f){
				fireReadyForMainGun = true;
			}
			if(isSideGun && time_FireReady > wait_FireReady - 1.5f){
				fireReadyForSideGun = true;
			}
			
			if(time_FireReady > wait_FireReady){
				time_FireReady = 0;
				fireReady = true;
			}
		}

		if(isMainGun && !mainGunReady){
			time_MainGunReady += Time.deltaTime;
			
			if(time_MainGunReady > wait_MainGunReady){
				mainGunReady = true;
				time_MainGunReady = 0;
			}else{
				// During the cooldown the gun sinks back toward the turret's rotation;
				// AimMainTarget skips RotateToTarget for it until mainGunReady returns.
				axis_Gun.rotation = Quaternion.Lerp(axis_Gun.rotation, m_transform.rotation, Time.deltaTime * 0.5f);
			}
		}
		
		// If the ship's fire flag is off or ammo is short, FireOrder spawns nothing and fireReady
		// stays true, so the gun fires on the first frame both are met.
		if(fireReady && turretAimReady){
			FireOrder();
		}
		
	}
	
	/// <summary>
	/// Each branch needs at least 2 rounds in the ship's shared stock and clears fireReady only
	/// when it actually fires.
	/// </summary>
	void FireOrder(){
		
		//MissionMainGun
		if(isMainGun && playerShip.fire_MainGun){
			if(playerShip.amount_MainGunHE >= 2){
				Instantiate(HE, point_MuzzleL.position, point_MuzzleL.rotation);
				Instantiate(HE, point_MuzzleR.position, point_MuzzleR.rotation);
				Instantiate(muzzleSmoke, point_MuzzleL.position, point_MuzzleL.rotation);
				Instantiate(muzzleSmoke, point_MuzzleR.position, point_MuzzleR.rotation);
				
				// Starts the main gun's post-shot cooldown, which FireMission counts down.
				if(mainGunReady){
					mainGunReady = false;
				}
				
				fireReady = false;
				
				fireReadyForMainGun = false;
				playerShip.amount_MainGunHE -= 2;
			}
		}
		
		//MissionSideGun
		if(isSideGun && playerShip.fire_SideGun){
			if(playerShip.amount_SideGunHE >= 2){
				
				if( ! isMultipleRocketLauncher){
					
					Instantiate(HE, point_MuzzleL.position, point_MuzzleL.rotation);
					Instantiate(HE, point_MuzzleR.position, point_MuzzleR.rotation);
					Instantiate(muzzleSmoke, point_MuzzleL.position, point_MuzzleL.rotation);
					Instantiate(muzzleSmoke, point_MuzzleR.position, point_MuzzleR.rotation);
					
					fireReady = false;
					
					fireReadyForSideGun = false;
					playerShip.amount_SideGunHE -= 2;
					
				}else{
					
					// A rocket launcher fires one rocket from the left muzzle and spends 1 round,
					// though the check above still needs 2 in stock.
					Instantiate(HE, point_MuzzleL.position, point_MuzzleL.rotation);
					Instantiate(muzzleSmoke, point_MuzzleL.position, point_MuzzleL.rotation);
					
					fireReady = false;
					
					fireReadyForSideGun = false;
					playerShip.amount_SideGunHE -= 1;
				}
			}
		}
		
		//MissionFlakGun
		if(isFlakGun && playerShip.fire_FlakGun){
			if(playerShip.amount_FlakGunHE >= 2){
				
				// Random.Range with int arguments excludes the maximum, so this yields 1 or 2: an
				// even pick of the left or right barrel.
				int randomGen = Random.Range(1, 3);
				
				if(randomGen == 1){
					Instantiate(HE, point_MuzzleL.position, point_MuzzleL.rotation);
					Instantiate(muzzleSmoke, point_MuzzleL.position, point_MuzzleL.rotation);
				}else{
					Instantiate(HE, point_MuzzleR.position, point_MuzzleR.rotation);
					Instantiate(muzzleSmoke, point_MuzzleR.position, point_MuzzleR.rotation);
				}
				fireReady = false;
				playerShip.amount_FlakGunHE -= 2;
			}
		}
		
		//MissionAAGun
		if(isAAGun && playerShip.fire_AAGun){
			if(playerShip.amount_AAGunBullet >= 2){
				
				// Yields 1 to 4, picking one of four muzzles; each shot spends 2 rounds.
				int randomGen = Random.Range(1, 5);
				
				if(randomGen == 1){
					Instantiate(HE, point_MuzzleL.position, point_MuzzleL.rotation);
					Instantiate(muzzleSmoke, point_MuzzleL.position, point_MuzzleL.rotation);
				}
				if(randomGen == 2){
					Instantiate(HE, point_MuzzleR.position, point_MuzzleR.rotation);
					Instantiate(muzzleSmoke, point_MuzzleR.position, point_MuzzleR.rotation);
				}
				if(randomGen == 3){
					Instantiate(HE, point_MuzzleL2.position, point_MuzzleL2.rotation);
					Instantiate(muzzleSmoke, point_MuzzleL2.position, point_MuzzleL2.rotation);
				}
				if(randomGen == 4){
					Instantiate(HE, point_MuzzleR2.position, point_MuzzleR2.rotation);
					Instantiate(muzzleSmoke, point_MuzzleR2.position, point_MuzzleR2.rotation);
				}
				
				fireReady = false;
				
				playerShip.amount_AAGunBullet -= 2;
			}
		}
	}
	
	/// <summary>
	/// Aiming runs only while the ship's aimTarget is set; reload for main and side guns runs every
	/// frame regardless.
	/// </summary>
	void Update(){
		if(playerShip.aimTarget){
			AimMainTarget();
		}
		if(isMainGun || isSideGun){
			FireMission();
		}
		
		if(isFlakGun){
			if(isLeftSide && playerShip.flakTargetIsLeft){
				FireMission();
			}
			if(isRightSide && playerShip.flakTargetIsRight){
				FireMission();
			}
		}
		if(isAAGun){
			if(isLeftSide && playerShip.aaTargetIsLeft){
				FireMission();
			}
			if(isRightSide && playerShip.aaTargetIsRight){
				FireMission();
			}
		}
	}
}
