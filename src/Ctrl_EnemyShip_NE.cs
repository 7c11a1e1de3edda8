/*
 * Controls an enemy warship: while isLive it sails ahead, fires heavy HE from a random gun point
 * and bursts of bullets at the player ship, and loses hit points to HE and Torpedo triggers. At
 * zero hit points it leaves play, returns its mission point once, sinks and is destroyed after 18
 * s. OnGUI draws an on-screen marker with distance and a side-and-bearing label. When the ship is
 * off screen, it instead clamps an edge marker to the border. Start finds the mission objects and
 * player ship by name, so they must exist.
 */
using UnityEngine;

public class Ctrl_EnemyShip_NE : MonoBehaviour
{
//		Variables
	public bool isMissionPoint = false;
	public int shipLevel;
	public bool isBattleShip;
	private Transform pos_View;
	private MissionManager_NE missionManager;
	private MissionClientManager_NE missionClient;
	public bool isLive;
	public int hp_Ship;
	public Transform point_Gun_01;
	public Transform point_Gun_02;
	public Transform point_Gun_03;
	public Transform point_Gun_04;
	public Transform point_Gun_05;
	public GameObject bullet;
	public GameObject HE;
	public GameObject muzzleSmoke;
	private Transform pos_PlayerShip;
	public Texture image_EnemyHere;
	public Texture image_EnemyEdge;
	private Ctrl_PlayerShip_NE playerShip;

	private Transform m_transform;

	private int size_TI;
	private GUIStyle styleInfo;
	private GUIContent contentDistance;
	private GUIContent contentRotation;
	private Vector2 sizeDistance;
	private Vector2 sizeRotation;
	private string str_Distance = string.Empty;
	private string str_Rotation = string.Empty;
	private string str_ShipLR = string.Empty;

	private float time_FireToTarget;
	private float wait_FireToTarget;

	private float time_Gunfire;
	private float wait_Gunfire;
	private bool COT_Destroy = false;

	private void Start()
	{
		m_transform = this.transform;
		pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
		missionClient = GameObject.Find("MissionClientManager_NE").GetComponent<MissionClientManager_NE>();
		pos_PlayerShip = GameObject.Find("PlayerShip_NE").GetComponent<Transform>();
		playerShip = pos_PlayerShip.gameObject.GetComponent<Ctrl_PlayerShip_NE>();

		// The heavy-gun and gun-burst timers start with random waits, which are re-rolled after
		// each shot.
		wait_FireToTarget = Random.Range(10f, 35f);
		wait_Gunfire = Random.Range(0.5f, 2f);


		if (isMissionPoint)
			missionManager.missionPoints ++;
		Init_GUI();
	}

	private void Init_GUI()
	{
		size_TI = Screen.height / 15;
		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 65;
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
					if (Vector3.Dot(normal, pos_View.forward) <= 0)
					{
						// size_TI / 2 is integer division, so 72 gives a 36 px margin.
						if (pos_TargetOnScreen.x >= size_TI / 2 && pos_TargetOnScreen.x <= Screen.width - size_TI / 2 && pos_TargetOnScreen.y >= size_TI / 2 && pos_TargetOnScreen.y <= Screen.height - size_TI / 2)
						{
							//				적 화면 안
							if (Vector3.Distance(this.transform.position, pos_View.position) > 10f)
							{
								str_Distance = ((int)(Vector3.Distance(this.transform.position, pos_PlayerShip.position))).ToString() + "m";
								contentDistance = new GUIContent(str_Distance);
								sizeDistance = styleInfo.CalcSize(contentDistance);

								// R when this ship is nearer the player's right side point,
								// otherwise L; ties give L.
								if (Vector3.Distance(m_transform.position, playerShip.point_LeftSide.position) > Vector3.Distance(m_transform.position, playerShip.point_RightSide.position))
								{
									str_ShipLR = "R";
								}
								else
								{
									str_ShipLR = "L";
								}
								// Vector3.Angle gives 0–180 degrees between the player's bow and
								// this ship, truncated to an int, so a ship 45° off the left side
								// reads L45.
								str_Rotation = str_ShipLR + ((int)(Vector3.Angle(this.transform.position - pos_PlayerShip.position, pos_PlayerShip.forward))).ToString();
								contentRotation = new GUIContent(str_Rotation);
								sizeRotation = styleInfo.CalcSize(contentRotation);
								GUI.DrawTexture(new Rect(pos_TargetOnScreen.x - size_TI * 0.5f, Screen.height - pos_TargetOnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_EnemyHere);
								GUI.Label(new Rect(pos_TargetOnScreen.x - sizeDistance.x * 0.5f, Screen.height - pos_TargetOnScreen.y - size_TI, size_TI, size_TI), str_Distance, styleInfo);
								GUI.Label(new Rect(pos_TargetOnScreen.x - sizeRotation.x * 0.5f, Screen.height - pos_TargetOnScreen.y - size_TI  * 1.35f, size_TI, size_TI), str_Rotation, styleInfo);
							}
						}
						else
						{
							//				적 화면 밖
							if (pos_TargetOnScreen.x < size_TI / 2)
							{
								// Off screen, the marker slides along the line from the screen
								// centre to the ship's projected point until it meets the border.
								// Example at 1920×1080 with a 36 px margin: a point at (-200, 700)
								// gets x = 36 and y = (700-540)/(-200-960) × (36-960) + 540 ≈ 667.
								pos_TargetOnScreen.x = size_TI / 2;
								pos_TargetOnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).x - Screen.width / 2) * (pos_TargetOnScreen.x - Screen.width / 2) + Screen.height / 2;
							}
							if (pos_TargetOnScreen.x > Screen.width - size_TI / 2)
							{
								pos_TargetOnScreen.x = Screen.width - size_TI / 2;
								pos_TargetOnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - Screen.height / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).x - Screen.width / 2) * (pos_TargetOnScreen.x - Screen.width / 2) + Screen.height / 2;
							}
							// The vertical checks run on the already adjusted y, clamping y and
							// recomputing x from the original projection when the point is still
							// above or below the margin.
							if (pos_TargetOnScreen.y < size_TI / 2)
							{
								pos_TargetOnScreen.y = size_TI / 2;
								pos_TargetOnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).y - Screen.height / 2) * (pos_TargetOnScreen.y - Screen.height / 2) + Screen.width / 2;
							}
							if (pos_TargetOnScreen.y > Screen.height - size_TI / 2)
							{
								pos_TargetOnScreen.y = Screen.height - size_TI / 2;
								pos_TargetOnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - Screen.width / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).y - Screen.height / 2) * (pos_TargetOnScreen.y - Screen.height / 2) + Screen.width / 2;
							}

							// Edge markers are hidden for ships within 150 units of the view.
							if (Vector3.Distance(this.transform.position, pos_View.position) > 150f)
							{
								GUI.DrawTexture(new Rect(pos_TargetOnScreen.x - size_TI / 2, Screen.height - pos_TargetOnScreen.y - size_TI / 2, size_TI, size_TI), image_EnemyEdge);
							}
						}
					}
				}
			}
		}
	}
//		End Function OnGUI()

	private void FireToTarget()
	{
		time_FireToTarget += Time.deltaTime;
		if (time_FireToTarget > wait_FireToTarget)
		{
			// Integer Random.Range excludes the upper bound, so pointNumber is 1 to 4 and
			// point_Gun_01 to point_Gun_04 are picked evenly.
			int pointNumber = Random.Range(1,5);

			if (pointNumber == 1)
			{
				Instantiate(HE, point_Gun_01.position, point_Gun_01.rotation);
				Instantiate(muzzleSmoke, point_Gun_01.position, point_Gun_01.rotation);
			}

			if (pointNumber == 2)
			{
				Instantiate(HE, point_Gun_02.position, point_Gun_02.rotation);
				Instantiate(muzzleSmoke, point_Gun_02.position, point_Gun_02.rotation);
			}

			if (pointNumber == 3)
			{
				Instantiate(HE, point_Gun_03.position, point_Gun_03.rotation);
				Instantiate(muzzleSmoke, point_Gun_03.position, point_Gun_03.rotation);
			}

			if (pointNumber == 4)
			{
				Instantiate(HE, point_Gun_04.position, point_Gun_04.rotation);
				Instantiate(muzzleSmoke, point_Gun_04.position, point_Gun_04.rotation);
			}

			time_FireToTarget = 0;
			wait_FireToTarget = Random.Range(10f, 35f);
		}

		time_Gunfire += Time.deltaTime;
		if (time_Gunfire > wait_Gunfire)
		{
			// Each burst is 1 to 5 bullets, all spawned 1.5 units above this ship and aimed at a
			// point 3 units ahead of and 2 above the player ship.
			int bulletQ = Random.Range(1,6);

			for (int i = 1; i <= bulletQ; i ++)
				Instantiate(bullet, m_transform.TransformPoint(Vector3.up * 1.5f), Quaternion.LookRotation(pos_PlayerShip.TransformPoint(Vector3.forward * 3 + Vector3.up * 2) - (m_transform.TransformPoint(Vector3.up * 1.5f))));

			time_Gunfire = 0;
			wait_Gunfire = Random.Range(0.5f, 2f);
		}
	}
//		End Function FireToTarget()


	private void Control_Ship()
	{
		// Lerping toward a point 10 units ahead at rate 3 × deltaTime gives about 30 units/s.
		m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10), Time.deltaTime * 3f);
	}
//		End Function Control_Ship()


	private void HP_Manager()
	{
		// Update stops calling this once isLive is false, and COT_Destroy also limits the
		// mission-point return and the destroy call to one.
		if (hp_Ship <= 0)
		{
			isLive = false;
			if (!COT_Destroy)
			{
				if (isMissionPoint)
					missionManager.missionPoints --;

				Destroy(gameObject, 18f);
				COT_Destroy = true;
			}
		}
	}
//		End Function HP_Manager()

	private void SinkToSea()
	{
		// Sinks along its local down axis at 150 × 0.02 = 3 units/s.
		m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.up * -150), Time.deltaTime * 0.02f);
	}


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("HE"))
		{
			// Damage table: level 0 dies in one hit, and levels 1, 2 and 3 lose 90–100, 80–99 and
			// 70–98 hp (the upper bounds are exclusive). Any other level takes no damage.
			// Torpedoes below use the same table.
			if (shipLevel == 0)
			{
				hp_Ship = 0;
			}
			if (shipLevel == 1)
			{
				hp_Ship -= Random.Range(90, 101);
			}
			if (shipLevel == 2)
			{
				hp_Ship -= Random.Range(80, 100);
			}
			if (shipLevel == 3)
			{
				hp_Ship -= Random.Range(70, 99);
			}
		}
		if (other.gameObject.CompareTag("Torpedo"))
		{
			if (shipLevel == 0)
			{
				hp_Ship = 0;
			}
			if (shipLevel == 1)
			{
				hp_Ship -= Random.Range(90, 101);
			}
			if (shipLevel == 2)
			{
				hp_Ship -= Random.Range(80, 100);
			}
			if (shipLevel == 3)
			{
				hp_Ship -= Random.Range(70, 99);
			}
		}
	}
//		End Function OnTriggerEnter(Collider other)


	private void Update()
	{
		// HP_Manager runs after firing and moving, so a ship brought to zero by a trigger still
		// acts in that frame before it starts sinking.
		if (isLive)
		{
			FireToTarget();
			Control_Ship();
			HP_Manager();
		}
		else
		{
			SinkToSea();
		}

		// S sets hp to zero; because this comes after HP_Manager, the kill takes effect on the
		// next live frame.
		if (Input.GetKeyDown(KeyCode.S))
		{
			hp_Ship = 0;
		}
	}
//		End Function Update()
}
