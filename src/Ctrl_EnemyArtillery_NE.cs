/*
 * Runs a land-based enemy gun: while isLive it settles onto the terrain below, slowly yaws toward
 * the player ship and fires HE with muzzle smoke at a fixed random interval. OnGUI draws a target
 * marker showing the distance to the player ship. Start finds the mission objects and player ship
 * by name, so they must exist, and registers the gun as a mission point. An HE trigger takes it
 * out of play and returns that point.
 */
using UnityEngine;

public class Ctrl_EnemyArtillery_NE : MonoBehaviour
{
//		Variables
	public bool isMissionPoint = false;
	private MissionManager_NE missionManager;
	public bool isLive;
	public GameObject HE;
	public GameObject smoke;
	public Transform point_Left;
	public Transform point_Right;
	public Transform point_Muzzle;
	public Texture image_TI;
	private MissionClientManager_NE missionClient;
	private Transform pos_View;
	private Transform pos_PlayerShip;

	private Transform m_transform;
	private Vector3 landPosition = new Vector3(0, 0, 0);

	/// <summary>
	/// Screen.height is read once in Init_GUI, so the marker size stays fixed if the
	/// resolution changes later.
	/// </summary>
	private int size_TI;
	private GUIStyle styleInfo;
	private GUIContent contentDistance;
	private GUIContent contentRotation;
	private Vector2 sizeDistance;
	private Vector2 sizeRotation;
	private string str_Distance = string.Empty;

	private float time_Fire;
	private float wait_Fire;

	private void Start()
	{
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
		missionClient = GameObject.Find("MissionClientManager_NE").GetComponent<MissionClientManager_NE>();
		pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();
		pos_PlayerShip = GameObject.Find("PlayerShip_NE").GetComponent<Transform>();
		m_transform = this.transform;
		// This is drawn once per gun, so each gun keeps its own 9–25 s firing period for its whole
		// life.
		wait_Fire = Random.Range(9f, 25f);
		Init_GUI();

		if (isMissionPoint)
			missionManager.missionPoints ++;
	}

	private void Init_GUI()
	{
		// Integer division: at 1080 px the marker is 72 px and the font 19 pt.
		size_TI = Screen.height / 15;
		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 55;
		styleInfo.normal.textColor = Color.red;
		styleInfo.fontStyle = FontStyle.Bold;
	}
//		End Function Init_GUI()


	private void OnGUI()
	{
		if (isLive)
		{
			if (!missionManager.missionFinished)
			{
				if (!missionClient.menuOn)
				{
					Vector3 pos_TargetOnScreen = Camera.main.WorldToScreenPoint(this.transform.position);
					Vector3 normal = pos_View.position - this.transform.position;
					// The dot product is non-positive when the gun lies on or ahead of the view's
					// plane, so guns behind the view are not drawn.
					if (Vector3.Dot(normal, pos_View.forward) <= 0)
					{
						if (pos_TargetOnScreen.x >= size_TI * 0.5f && pos_TargetOnScreen.x <= Screen.width - size_TI * 0.5f && pos_TargetOnScreen.y >= size_TI * 0.5f && pos_TargetOnScreen.y <= Screen.height - size_TI * 0.5f)
						{
							if (Vector3.Distance(this.transform.position, pos_View.position) > 10f)
							{
								// The label shows the distance to the player ship, while the
								// 10-unit cut-off above measures from the view.
								str_Distance = ((int)(Vector3.Distance(this.transform.position, pos_PlayerShip.position))).ToString() + "m";
								contentDistance = new GUIContent(str_Distance);
								sizeDistance = styleInfo.CalcSize(contentDistance);
								// GUI rects count y downward from the top and screen points count
								// it upward, hence Screen.height minus y.
								GUI.DrawTexture(new Rect(pos_TargetOnScreen.x - size_TI * 0.5f, Screen.height - pos_TargetOnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_TI);
								GUI.Label(new Rect(pos_TargetOnScreen.x - sizeDistance.x / 2, Screen.height - pos_TargetOnScreen.y - size_TI, size_TI, size_TI), str_Distance, styleInfo);
							}
						}
					}
				}
			}
		}
	}
//		End Function OnGUI()

	private void AttachToLand()
	{
		RaycastHit hit;
		// Two rays are cast down the gun's local up axis from 350 units above it, 1.5 units ahead
		// and 1.5 behind. Because of the short-circuit, the rear ray is cast only if the front one
		// hits nothing within 1500 units.
		if (Physics.Raycast(this.transform.TransformPoint(Vector3.forward * 1.5f + Vector3.up * 350), this.transform.up * -1, out hit, 1500)
		|| Physics.Raycast(this.transform.TransformPoint(Vector3.forward * -1.5f + Vector3.up * 350), this.transform.up * -1, out hit, 1500))
		{
			// Only Land hits move the gun: its height is eased toward the hit point at rate 15 ×
			// deltaTime while x and z stay put.
			if (hit.collider.gameObject.CompareTag("Land"))
			{
				landPosition.x = this.transform.position.x;
				landPosition.y = hit.point.y;
				landPosition.z = this.transform.position.z;
				m_transform.position = Vector3.Lerp(m_transform.position, landPosition, Time.deltaTime * 15);
			}
		}
	}
//		End Function AttachToLand()

	private void TurnToTarget()
	{
		// Yaws 1 degree per second toward whichever side point is nearer the player ship; equal
		// distances give no turn.
		if (Vector3.Distance(pos_PlayerShip.position, point_Left.position) < Vector3.Distance(pos_PlayerShip.position, point_Right.position))
		{
			m_transform.Rotate(0, Time.deltaTime * -1f, 0);
		}
		if (Vector3.Distance(pos_PlayerShip.position, point_Left.position) > Vector3.Distance(pos_PlayerShip.position, point_Right.position))
		{
			m_transform.Rotate(0, Time.deltaTime * 1f, 0);
		}
	}
//		End Function TurnToTarget()

	private void FireToTarget()
	{
		time_Fire += Time.deltaTime;
		if (time_Fire > wait_Fire)
		{
			Instantiate(HE, point_Muzzle.position, point_Muzzle.rotation);
			Instantiate(smoke, point_Muzzle.position, point_Muzzle.rotation);
			time_Fire = 0;
		}
	}
//		End Function FireToTarget()


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("HE"))
		{
			if (isLive)
			{
				isLive = false;
				// The isLive guard means a gun hit again returns its mission point only once.
				if (isMissionPoint)
					missionManager.missionPoints --;
			}
		}
	}
//		End Function OnTriggerEnter(Collider other)


	private void Update()
	{
		if (isLive)
		{
			AttachToLand();
			TurnToTarget();
			FireToTarget();
		}
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			isLive = false;
		}
	}
//		End Function Update()
}
