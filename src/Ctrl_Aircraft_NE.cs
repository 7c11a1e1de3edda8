/*
 * Flies one aircraft and draws its screen marker. While isLive is set, Update runs each flight
 * mode whose flag is set: attacking the player ship, looping five waypoints, or chasing an air
 * target handed out by enemyCommander. It then checks hp and moves the plane forward. Each mode
 * picks a target point for GeneralFlight, which picks Control_ methods by the angle to that point.
 * Those compare the heights or target distances of paired reference points and call Lever_
 * methods, which rotate the transform. FireToTarget spawns weapons and sets dismiss, which sends
 * the plane back toward its spawn point; once dead the plane drifts until water or land removes
 * it.
 */
using UnityEngine;

public class Ctrl_Aircraft_NE : MonoBehaviour
{
    //Ctrl_Aircraft_NE.cs

    public bool isLive;
    /// <summary>
    /// Enemy planes take a slot in enemyCommander's arrays in Awake and aim at the player ship in
    /// FireToTarget. Other planes fire at mainFlightPoint instead.
    /// </summary>
    public bool isEnemy;
    public bool isMissionPoint;

    /// <summary>
    /// The three mode flags are independent. Update runs every flag that is set, in this order, so
    /// two set flags both steer the plane in the same frame.
    /// </summary>
    public bool flightToPlayerShip;
    public bool flightToIndicatedPoints;
    public bool shootDownEnemy;

    /// <summary>
    /// Awake replaces this by aircraftType. A type other than 0, 1 or 2 keeps 100 hp but leaves
    /// velocityAircraft and pilotage at zero, so that plane neither moves nor turns.
    /// </summary>
    private int hp_Aircraft = 100;

    /// <summary>
    /// Enemies get this from UnregisteredID_Enemy in Awake. ShootDownEnemy uses it as an index into
    /// the commander's player arrays, so for other planes the inspector value is the index.
    /// </summary>
    public int id_Aircraft;
    public int aircraftType;

    public GameObject bullet;
    public GameObject torpedo;
    public GameObject bomb;
    public GameObject rocket;

    public GameObject waterExplosion;
    public GameObject explosion;
    public GameObject damageSmoke;

    public Texture image_TI;
    public Texture image_AircraftEdge;
    /// <summary>
    /// Update lerps the plane toward a point 150 units ahead by deltaTime times this value. At 0.7
    /// and a 0.02 s frame that is 150 × 0.014 = 2.1 units per frame, about 105 units per second.
    /// </summary>
    private float velocityAircraft;

    /// <summary>
    /// Control_ methods compare the world height or target distance of these paired points, so each
    /// pair has to sit symmetric about the body for the comparisons to mean level or facing.
    /// </summary>
    public Transform point_Left;
    public Transform point_Right;
    public Transform point_Front;
    public Transform point_Behind;
    public Transform point_Up;
    public Transform point_Down;

    /// <summary>
    /// FlyToCustomPoints reads all five every frame it runs, visiting them in order 1 to 5 and then
    /// back to 1.
    /// </summary>
    public Transform point_FlightPoint1;
    public Transform point_FlightPoint2;
    public Transform point_FlightPoint3;
    public Transform point_FlightPoint4;
    public Transform point_FlightPoint5;

    public Transform point_GunFire_L;
    public Transform point_GunFire_R;
    public Transform point_Bomb;
    /// <summary>
    /// Scales every lever rotation: 1 for type 0, 0.8 for type 1, 0.6 for type 2, so heavier types
    /// turn more slowly.
    /// </summary>
    private float pilotage;

    private MissionManager_NE missionManager;

    private MissionClientManager_NE missionClient;

    private EnemyCommander_NE enemyCommander;

    /// <summary>
    /// The point the active mode steers at; each mode overwrites it while it is flying toward a
    /// target.
    /// </summary>
    private Vector3 mainFlightPoint;
    /// <summary>
    /// Captured in Awake before the random spawn offset is added, so a dismissed plane heads back
    /// to the unjittered spawn position.
    /// </summary>
    private Vector3 originFlightPoint;
    /// <summary>
    /// Bombers aim 250 units above the player ship, plus randPos.
    /// </summary>
    private Vector3 head = new Vector3(0, 250, 0);
    /// <summary>
    /// Starts at zero, so after Awake it equals the plane's own spawn offset, which gives each
    /// bomber a different aim point over the ship.
    /// </summary>
    private Vector3 randPos;

    /// <summary>
    /// While set, the modes steer toward originFlightPoint and stop calling FireToTarget. Only
    /// AttackReady clears it, and only enemy fighters schedule that.
    /// </summary>
    private bool dismiss;

    private bool COT_WaterExplosion;
    /// <summary>
    /// These are read once in Init_GUI, so a later change of window size leaves
    /// the marker size and the clamping edges at their old values.
    /// </summary>
    private int size_TI;
    private float screenWidth;
    private float screenHeight;

    /// <summary>
    /// Each ramp grows by deltaTime while it is under 1, so a rate reaches full strength after
    /// about a second of steady input. The opposite lever resets it to 0.01, so a reversal starts
    /// slowly. It can pass 1 slightly, for example 0.99 + 0.02 = 1.01.
    /// </summary>
    private float accelerationPull = 0.05f;
    private float accelerationPush = 0.05f;
    private float accelerationTiltL = 0.05f;
    private float accelerationTiltR = 0.05f;
    private float accelerationTurnL = 0.05f;
    private float accelerationTurnR = 0.05f;
    /// <summary>
    /// Degree limits that split GeneralFlight into a coarse band above 10°, a fine band above 2° up
    /// to 10°, and a final band at 2° or less.
    /// </summary>
    private float angleHigh = 10;
    private float angleLow = 2;

    public AudioClip clip_Engine;
    private AudioSource source_Engine;

    private Transform pos_View;

    private Transform pos_PlayerShip;

    /// <summary>
    /// Seconds of on-target time between paired gun volleys. The timer resets to zero, so the real
    /// interval is the first frame past 0.1 s.
    /// </summary>
    private float wait_GunFire = 0.1f;
    private float wait_Bomb = 0.9f;
    private float randBombDistance = 500;
    /// <summary>
    /// Index 1 to 5 of the waypoint currently being flown to.
    /// </summary>
    private int switch_IndicatedPoint = 1;

    private Transform m_transform;

    private GUIStyle styleInfo;
    private GUIContent contentDistance;
    private GUIContent contentRotation;

    private Vector2 sizeDistance;
    private Vector2 sizeRotation;

    private Vector3 pos_OnScreen;
    private Vector3 toTargetFromView;
    /// <summary>
    /// Counts the return runs scheduled through AttackReady.
    /// </summary>
    private int count_Attack = 0;
    private float time_GunFire = 0;
    private float time_Bomb = 0;
    private int count_Bullet = 0;
    /// <summary>
    /// Bombs dropped; this is capped at six for the plane's life and never reset.
    /// </summary>
    private int count_Bomb = 0;
    /// <summary>
    /// Set once a returning interceptor comes within 200 units of its origin; after that
    /// ShootDownEnemy stops steering and the plane flies straight.
    /// </summary>
    private bool gone = false;

    /// <summary>
    /// Keeps the timed Destroy for a mission-point plane to a single call.
    /// </summary>
    private bool COT_MissionPoint = false;
    void Awake()
    {

        //初始化游戏物件
        m_transform = transform;

        // These scene objects are found by name. If any is missing or inactive when the plane
        // spawns, GetComponent is called on null and Awake throws.
        missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
        missionClient = GameObject.Find("MissionClientManager_NE").GetComponent<MissionClientManager_NE>();
        enemyCommander = GameObject.Find("EnemyCommander_NE").GetComponent<EnemyCommander_NE>();

        pos_PlayerShip = GameObject.Find("PlayerShip_NE").GetComponent<Transform>();
        pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();

        // Taken before the offset below is applied.
        originFlightPoint = m_transform.position;

        // The plane needs an AudioSource on the same GameObject for the engine loop.
        source_Engine = gameObject.GetComponent<AudioSource>();
        source_Engine.clip = clip_Engine;
        source_Engine.loop = true;
        source_Engine.volume = 0.2f;
        source_Engine.Play();

        // The smoke stays hidden until HP_Manager shows it on death.
        damageSmoke.SetActive(false);

        //敵方飛機
        if (isEnemy)
        {
            // This is only a first target 30 units ahead of the ship; FlyToPlayerShip overwrites
            // it every frame the plane is not dismissed.
            mainFlightPoint = pos_PlayerShip.TransformPoint(Vector3.forward * 30);
            // Registers the plane in the commander's per-slot arrays. Type 0 is recorded for every
            // enemy, whatever its aircraftType.
            id_Aircraft = enemyCommander.UnregisteredID_Enemy();
            enemyCommander.unitOn_Enemy[id_Aircraft] = true;
            enemyCommander.isLive_Enemy[id_Aircraft] = true;
            enemyCommander.type_Enemy[id_Aircraft] = 0;
            enemyCommander.transform_Enemy[id_Aircraft] = m_transform;
        }
        //Aircraft
        if (aircraftType == 0)
        {
            hp_Aircraft = 100;
            velocityAircraft = 0.7f;
            pilotage = 1;
        }
        //Torpedo
        if (aircraftType == 1)
        {
            hp_Aircraft = 80;
            velocityAircraft = 0.5f;
            pilotage = 0.8f;
        }
        //Bomb
        if (aircraftType == 2)
        {
            hp_Aircraft = 150;
            velocityAircraft = 0.4f;
            pilotage = 0.6f;
            // Only bombers randomize their drop interval and release range, so a formation does
            // not drop in step.
            wait_Bomb = Random.Range(0.8f, 1.0f);
            randBombDistance = Random.Range(480f, 520f);
        }

        //Random Position
        Vector3 randVec3 = new Vector3(Random.Range(-70f, 70f), Random.Range(-15f, 15f), Random.Range(-30f, 30f));
        // Spreads spawned planes by up to ±70 on x, ±15 on y and ±30 on z in world axes.
        m_transform.position += randVec3;
        randPos += randVec3;

        Init_GUI();
    }

    void Init_GUI()
    {
        // Sizes scale with screen height. At 1080 px the marker is 27 px and the font is 1080 / 55
        // = 19 by integer division.
        size_TI = Screen.height / 40;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        styleInfo = new GUIStyle();
        styleInfo.richText = true;
        styleInfo.fontSize = Screen.height / 55;
        styleInfo.normal.textColor = Color.red;
        styleInfo.fontStyle = FontStyle.Bold;
    }

    void OnGUI()
    {
        // Draws nothing once the plane is dead, the mission has finished, or the menu is open.
        if (isLive && !missionManager.missionFinished && !missionClient.menuOn)
        {

            // Screen coordinates start at the bottom left with y going up. GUI y goes down, so
            // every draw below uses screenHeight minus y.
            pos_OnScreen = (Camera.main).WorldToScreenPoint(gameObject.transform.position);
            // The vector runs from the plane to the view. A dot product of zero or less with the
            // view's forward means the plane lies ahead of the view or level with it.
            toTargetFromView = pos_View.position - gameObject.transform.position;

            //目標物標示
            if (Vector3.Dot(toTargetFromView, pos_View.forward) <= 0)
            {
                // Off screen ahead: the marker is slid along the line from screen centre through
                // the projected point onto the border. Example on 1920×1080 with a 27 px marker:
                // (2200, 700) has x above 1906.5, so x becomes 1906.5 and y = (160 / 1240) × 946.5
                // + 540 ≈ 662.1.
                if (pos_OnScreen.x < size_TI * 0.5 || pos_OnScreen.x > screenWidth - size_TI * 0.5 || pos_OnScreen.y < size_TI * 0.5 || pos_OnScreen.y > screenHeight - size_TI * 0.5)
                {
                    if (pos_OnScreen.x < size_TI * 0.5)
                    {
                        pos_OnScreen.x = size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    if (pos_OnScreen.x > screenWidth - size_TI * 0.5)
                    {
                        pos_OnScreen.x = screenWidth - size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    // For a corner point the side clamp runs first. If y still lies outside, this
                    // moves the point along the same centre line onto the top or bottom edge.
                    if (pos_OnScreen.y < size_TI * 0.5)
                    {
                        pos_OnScreen.y = size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    if (pos_OnScreen.y > screenHeight - size_TI * 0.5)
                    {
                        pos_OnScreen.y = screenHeight - size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    GUI.DrawTexture(new Rect(pos_OnScreen.x - size_TI * 0.5f, screenHeight - pos_OnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_AircraftEdge, ScaleMode.StretchToFill, true);
                }
                else if (Vector3.Distance(gameObject.transform.position, pos_View.position) > 10)
                {
                    GUI.DrawTexture(new Rect(pos_OnScreen.x - size_TI * 0.5f, screenHeight - pos_OnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_TI, ScaleMode.StretchToFill, true);
                }
            }
            else
            {
                // Behind the view and projected off screen: the same edge clamping as the ahead
                // branch.
                if (pos_OnScreen.x < size_TI * 0.5 || pos_OnScreen.x > screenWidth - size_TI * 0.5 || pos_OnScreen.y < size_TI * 0.5 || pos_OnScreen.y > screenHeight - size_TI * 0.5)
                {
                    if (pos_OnScreen.x < size_TI * 0.5)
                    {
                        pos_OnScreen.x = size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    if (pos_OnScreen.x > screenWidth - size_TI * 0.5)
                    {
                        pos_OnScreen.x = screenWidth - size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    if (pos_OnScreen.y < size_TI * 0.5)
                    {
                        pos_OnScreen.y = size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    if (pos_OnScreen.y > screenHeight - size_TI * 0.5)
                    {
                        pos_OnScreen.y = screenHeight - size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    GUI.DrawTexture(new Rect(pos_OnScreen.x - size_TI * 0.5f, screenHeight - pos_OnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_AircraftEdge, ScaleMode.StretchToFill, true);
                }
                else
                {
                    // Behind the view but projected inside the screen, the marker is pushed
                    // outward instead. Example on 1920×1080: (1000, 600) first gets x = 1906.5,
                    // and y moves along the line to 1959.75. Then y > 540 sets y = 1066.5 and x =
                    // (40 / 60) × 526.5 + 960 = 1311.
                    if (pos_OnScreen.x <= screenWidth * 0.5f)
                    {
                        pos_OnScreen.x = size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    if (pos_OnScreen.x > screenWidth * 0.5f)
                    {
                        pos_OnScreen.x = screenWidth - size_TI * 0.5f;
                        pos_OnScreen.y = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f)) * (pos_OnScreen.x - screenWidth * 0.5f) + screenHeight * 0.5f;
                    }
                    // One of these two tests passes for any y, so this branch ends on the top or
                    // bottom edge, and the two x clamps below keep the marker inside the sides.
                    if (pos_OnScreen.y <= screenHeight * 0.5f)
                    {
                        pos_OnScreen.y = size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    if (pos_OnScreen.y > screenHeight * 0.5f)
                    {
                        pos_OnScreen.y = screenHeight - size_TI * 0.5f;
                        pos_OnScreen.x = (((Camera.main).WorldToScreenPoint(gameObject.transform.position).x - screenWidth * 0.5f) / ((Camera.main).WorldToScreenPoint(gameObject.transform.position).y - screenHeight * 0.5f)) * (pos_OnScreen.y - screenHeight * 0.5f) + screenWidth * 0.5f;
                    }
                    if (pos_OnScreen.x < size_TI * 0.5)
                    {
                        pos_OnScreen.x = size_TI * 0.5f;
                    }
                    if (pos_OnScreen.x > screenWidth - size_TI * 0.5)
                    {
                        pos_OnScreen.x = screenWidth - size_TI * 0.5f;
                    }
                    GUI.DrawTexture(new Rect(pos_OnScreen.x - size_TI * 0.5f, screenHeight - pos_OnScreen.y - size_TI * 0.5f, size_TI, size_TI), image_AircraftEdge, ScaleMode.StretchToFill, true);
                }
            }
        }
    }

    /*Lever Function*/
    void Lever_Pull(float angle)
    {
        // Each lever resets the ramp of its opposite. Pitch rate is angle × pilotage × 40 × ramp
        // degrees per second; Lever_Pull(1.2) on a fighter at full ramp gives 48°/s. A negative
        // local-x rotation raises the nose.
        accelerationPush = 0.01f;
        if (accelerationPull < 1)
        {
            accelerationPull += Time.deltaTime;
        }
        gameObject.transform.Rotate(-angle * pilotage * Time.deltaTime * 40 * accelerationPull, 0, 0);
    }
    void Lever_Push(float angle)
    {
        accelerationPull = 0.01f;
        if (accelerationPush < 1)
        {
            accelerationPush += Time.deltaTime;
        }
        gameObject.transform.Rotate(angle * pilotage * Time.deltaTime * 40 * accelerationPush, 0, 0);
    }

    void Lever_TiltL(float angle)
    {
        accelerationTiltR = 0.01f;
        if (accelerationTiltL < 1)
        {
            accelerationTiltL += Time.deltaTime;
        }
        // Roll uses a factor of 70 about local z; a positive angle lowers the left wing.
        gameObject.transform.Rotate(0, 0, angle * pilotage * Time.deltaTime * 70 * accelerationTiltL);
    }

    void Lever_TiltR(float angle)
    {
        accelerationTiltL = 0.01f;
        if (accelerationTiltR < 1)
        {
            accelerationTiltR += Time.deltaTime;
        }
        gameObject.transform.Rotate(0, 0, -angle * pilotage * Time.deltaTime * 70 * accelerationTiltR);
    }

    void Lever_TiltL_Max(float angle)
    {
        accelerationTiltR = 0.01f;
        if (accelerationTiltL < 1)
        {
            accelerationTiltL += Time.deltaTime;
        }
        // Rolls only while point_Up is above point_Down, so the bank stops near 90° instead of
        // inverting. The ramp still grows when no roll is applied.
        if (point_Up.position.y > point_Down.position.y)
        {
            gameObject.transform.Rotate(0, 0, angle * pilotage * Time.deltaTime * 70 * accelerationTiltL);
        }
    }

    void Lever_TiltR_Max(float angle)
    {
        accelerationTiltL = 0.01f;
        if (accelerationTiltR < 1)
        {
            accelerationTiltR += Time.deltaTime;
        }
        if (point_Up.position.y > point_Down.position.y)
        {
            gameObject.transform.Rotate(0, 0, -angle * pilotage * Time.deltaTime * 70 * accelerationTiltR);
        }
    }

    void Lever_TurnL(float angle)
    {
        accelerationTurnR = 0.01f;
        if (accelerationTurnL < 1)
        {
            accelerationTurnL += Time.deltaTime;
        }
        // Yaw uses a factor of 30 about local y.
        gameObject.transform.Rotate(0, -angle * pilotage * Time.deltaTime * 30 * accelerationTurnL, 0);
    }

    void Lever_TurnR(float angle)
    {
        accelerationTurnL = 0.01f;
        if (accelerationTurnR < 1)
        {
            accelerationTurnR += Time.deltaTime;
        }
        gameObject.transform.Rotate(0, angle * pilotage * Time.deltaTime * 30 * accelerationTurnR, 0);
    }

    /*Control Function*/
    public void Control_WingToHorizontality(float angle)
    {
        // Heights are rounded after ×10, so differences under about 0.1 unit count as level. That
        // dead band keeps the lever from chattering. A higher left wing rolls left to bring it
        // down.
        if (Mathf.Round(point_Left.position.y * 10) > Mathf.Round(point_Right.position.y * 10))
        {
            Lever_TiltL(angle);
        }
        if (Mathf.Round(point_Left.position.y * 10) < Mathf.Round(point_Right.position.y * 10))
        {
            Lever_TiltR(angle);
        }
    }

    public void Control_MainBodyToHorizontally(float angle)
    {
        // A nose higher than the tail pushes down, and a lower nose pulls up.
        if (Mathf.Round(point_Front.position.y * 10) > Mathf.Round(point_Behind.position.y * 10))
        {
            Lever_Push(angle);
        }
        if (Mathf.Round(point_Front.position.y * 10) < Mathf.Round(point_Behind.position.y * 10))
        {
            Lever_Pull(angle);
        }
    }

    public void Control_WingToTargetVertically(Vector3 target, float angle)
    {
        // Rolls the wing that is farther from the target toward it, with a ×5 dead band of about
        // 0.2 units.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 5))
        {
            Lever_TiltR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 5))
        {
            Lever_TiltL(angle);
        }
    }

    public void Control_WingToTarget(Vector3 target, float angle)
    {
        // Uses a much finer ×50 band. When both wings are equally far, the target lies in the
        // plane of symmetry, so the plane pulls toward it.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 50) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 50))
        {
            Lever_TiltR_Max(angle);
        }
        else if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 50) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 50))
        {
            Lever_TiltL_Max(angle);
        }
        else
        {
            Lever_Pull(angle);
        }
    }

    public void Control_HeadToTarget(Vector3 target, float angle)
    {
        // Pulls when the upper point is nearer the target and pushes when the lower one is.
        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5) < Mathf.Round(Vector3.Distance(point_Down.position, target) * 5))
        {
            Lever_Pull(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5) > Mathf.Round(Vector3.Distance(point_Down.position, target) * 5))
        {
            Lever_Push(angle);
        }
    }

    public void Control_WingToTargetByTurning(Vector3 target, float angle)
    {
        // Yaws toward the nearer wingtip's side.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 10))
        {
            Lever_TurnR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 10))
        {
            Lever_TurnL(angle);
        }
    }

    //Aircraft Behavior Function
    private void GeneralFlight(Vector3 targetAdvanced)
    {
        //旋轉大額度攔截
        if (Vector3.Angle(targetAdvanced - gameObject.transform.position, gameObject.transform.forward) > 120f)
        {
            // When the target is more than 120° off the nose, this adds a pull on top of the
            // coarse band below. Each test re-measures the angle after earlier levers rotate the
            // plane, so one frame can run more than one band.
            Lever_Pull(0.9f);
        }
        //進入大方位修正
        if (Vector3.Angle(targetAdvanced - gameObject.transform.position, gameObject.transform.forward) > angleHigh)
        {
            //頭部基本修正
            if (Vector3.Distance(point_Up.position, targetAdvanced) < Vector3.Distance(point_Down.position, targetAdvanced))
            {
                // A target above the plane gets a strong pull; otherwise the gentle two-way head
                // correction is used.
                Lever_Pull(1.2f);
            }
            else
            {
                Control_HeadToTarget(targetAdvanced, 0.3f);
            }

            //機身基本修正
            Control_WingToTarget(targetAdvanced, 1.7f);
            // The coarse band rolls and yaws together so the plane banks into the turn.
            Control_WingToTargetVertically(targetAdvanced, 1.2f);
            Control_WingToTargetByTurning(targetAdvanced, 2.1f);

        }
        //進入微調狀態
        if (Vector3.Angle(targetAdvanced - gameObject.transform.position, gameObject.transform.forward) <= angleHigh && Vector3.Angle(targetAdvanced - gameObject.transform.position, gameObject.transform.forward) > angleLow)
        {
            //頭部垂直導正
            if (Vector3.Distance(point_Up.position, targetAdvanced) < Vector3.Distance(point_Down.position, targetAdvanced))
            {
                // The fine band uses smaller angles, and the final band below adds wing levelling.
                Control_WingToTargetVertically(targetAdvanced, 0.5f);
                Lever_Pull(0.55f);
            }
            else
            {
                Control_WingToTargetVertically(targetAdvanced, 0.5f);
                Control_HeadToTarget(targetAdvanced, 0.3f);
            }

            //機身轉向導正
            Control_WingToTargetByTurning(targetAdvanced, 0.15f);
        }
        //真。正轉
        if (Vector3.Angle(targetAdvanced - gameObject.transform.position, gameObject.transform.forward) <= angleLow)
        {
            //機身基本修正
            Control_WingToTargetVertically(targetAdvanced, 0.1f);
            Control_WingToTargetByTurning(targetAdvanced, 0.15f);

            //頭部基本修正
            Control_HeadToTarget(targetAdvanced, 0.1f);

            //主體平行修正
            Control_WingToHorizontality(0.9f);
        }

    }
    //飛行器射擊功能
    private void FireToTarget()
    {
        // Non-enemy planes fire paired rounds at mainFlightPoint while it is within 5° of the nose
        // and 400 units.
        if (!isEnemy)
        {
            if (Vector3.Angle(mainFlightPoint - m_transform.position, m_transform.forward) < 5 && Vector3.Distance(m_transform.position, mainFlightPoint) < 400)
            {
                time_GunFire += Time.deltaTime;
                if (time_GunFire > wait_GunFire)
                {
                    Instantiate(bullet, point_GunFire_L.position, point_GunFire_L.rotation);
                    Instantiate(bullet, point_GunFire_R.position, point_GunFire_R.rotation);
                    time_GunFire = 0;
                }
            }
        }
        else
        {
            //敵方飛機攻擊
            if (aircraftType == 0)
            {
                // Enemy fighters use the same cone and range, measured to the player ship.
                if (Vector3.Angle(pos_PlayerShip.position - m_transform.position, m_transform.forward) < 5 && Vector3.Distance(m_transform.position, pos_PlayerShip.position) < 400)
                {
                    time_GunFire += Time.deltaTime;
                    if (time_GunFire > wait_GunFire)
                    {
                        Instantiate(bullet, point_GunFire_L.position, point_GunFire_L.rotation);
                        Instantiate(bullet, point_GunFire_R.position, point_GunFire_R.rotation);
                        count_Bullet += 2;
                        time_GunFire = 0;
                    }
                }
                // After more than 12 rounds, that is seven paired volleys, the fighter breaks off.
                // AttackReady sends it back 15 s later, for at most four more runs.
                if (count_Bullet > 12)
                {
                    dismiss = true;
                    // FlyToPlayerShip stops calling this once dismiss is set, so each break
                    // schedules one Invoke.
                    if (count_Attack <= 3)
                    {
                        count_Attack++;
                        Invoke("AttackReady", 15);
                    }
                }
            }

            //敵方雷機攻擊
            if (aircraftType == 1)
            {
                // A torpedo plane drops once per alignment and is then dismissed. Nothing clears
                // dismiss for this type, so it makes one run.
                if (Vector3.Angle(pos_PlayerShip.position - m_transform.position, m_transform.forward) < 5 && Vector3.Distance(m_transform.position, pos_PlayerShip.position) < 400)
                {
                    Instantiate(torpedo, point_Bomb.position, point_Bomb.rotation);
                    dismiss = true;
                }
            }

            //敵方轟炸機攻擊
            if (aircraftType == 2)
            {
                // The bomber drops while within randBombDistance of its aim point, one bomb per
                // wait_Bomb seconds up to six. At 0.9 s, six bombs need about 5.4 s inside that
                // radius.
                if (Vector3.Distance(m_transform.position, pos_PlayerShip.position + head + randPos) < randBombDistance)
                {
                    time_Bomb += Time.deltaTime;
                    if (time_Bomb > wait_Bomb)
                    {
                        if (count_Bomb < 6)
                        {
                            Instantiate(bomb, point_Bomb.position, point_Bomb.rotation);
                            count_Bomb++;
                        }
                        time_Bomb = 0;
                    }
                }
                // The bomber breaks off within 50 units of its aim point, and nothing clears
                // dismiss for bombers.
                if (Vector3.Distance(m_transform.position, pos_PlayerShip.position + head + randPos) < 50)
                {
                    dismiss = true;
                }
            }
        }
    }
    /// <summary>
    /// Called only by name through Invoke, so renaming it stops fighters from returning, with no
    /// compile error.
    /// </summary>
    private void AttackReady()
    {
        dismiss = false;
        count_Bullet = 0;
    }

    private void FlyToPlayerShip()
    {
        if (!dismiss)
        {
            if (aircraftType == 2)
            {
                // Bombers steer at the point above the ship rather than at the ship itself.
                mainFlightPoint = pos_PlayerShip.position + head + randPos;
            }
            else
            {
                mainFlightPoint = pos_PlayerShip.position;
            }
            GeneralFlight(mainFlightPoint);
            FireToTarget();
        }
        else
        {
            // A dismissed plane keeps steering toward its spawn point for as long as dismiss
            // holds.
            GeneralFlight(originFlightPoint);
        }
    }

    private void FlyToCustomPoints()
    {
        // The checks run in order in one frame. If waypoints lie within 25 units of each other,
        // the index can advance more than one step in a single frame.
        if (Vector3.Distance(gameObject.transform.position, point_FlightPoint1.position) < 25 && switch_IndicatedPoint == 1)
        {
            switch_IndicatedPoint = 2;
        }
        if (Vector3.Distance(gameObject.transform.position, point_FlightPoint2.position) < 25 && switch_IndicatedPoint == 2)
        {
            switch_IndicatedPoint = 3;
        }
        if (Vector3.Distance(gameObject.transform.position, point_FlightPoint3.position) < 25 && switch_IndicatedPoint == 3)
        {
            switch_IndicatedPoint = 4;
        }
        if (Vector3.Distance(gameObject.transform.position, point_FlightPoint4.position) < 25 && switch_IndicatedPoint == 4)
        {
            switch_IndicatedPoint = 5;
        }
        if (Vector3.Distance(gameObject.transform.position, point_FlightPoint5.position) < 25 && switch_IndicatedPoint == 5)
        {
            switch_IndicatedPoint = 1;
        }

        if (switch_IndicatedPoint == 1)
        {
            mainFlightPoint = point_FlightPoint1.position;
        }
        if (switch_IndicatedPoint == 2)
        {
            mainFlightPoint = point_FlightPoint2.position;
        }
        if (switch_IndicatedPoint == 3)
        {
            mainFlightPoint = point_FlightPoint3.position;
        }
        if (switch_IndicatedPoint == 4)
        {
            mainFlightPoint = point_FlightPoint4.position;
        }
        if (switch_IndicatedPoint == 5)
        {
            mainFlightPoint = point_FlightPoint5.position;
        }

        GeneralFlight(mainFlightPoint);

        // This forward step is in addition to the one Update applies.
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, gameObject.transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocityAircraft);
    }

    private void ShootDownEnemy()
    {
        if (!dismiss)
        {
            // On a frame with no target assigned, the plane only asks the commander for one and
            // steers at whatever mainFlightPoint already held.
            if (!enemyCommander.haveAirTarget_Player[id_Aircraft])
            {
                enemyCommander.FindMyAirTarget_Player(id_Aircraft);
            }
            else
            {
                mainFlightPoint = enemyCommander.FindMyTargetTransform_Player(id_Aircraft).position;
            }
            GeneralFlight(mainFlightPoint);
            FireToTarget();
            // Once the assigned enemy slot is marked dead, the interceptor breaks off; nothing in
            // this class clears dismiss for non-enemy planes.
            if (!enemyCommander.isLive_Enemy[enemyCommander.myAirTargetID_Player[id_Aircraft]])
            {
                dismiss = true;
            }
        }
        else
        {
            if (!gone)
            {
                GeneralFlight(originFlightPoint);
                // Within 200 units of the origin, gone freezes steering and the plane flies
                // straight.
                if (Vector3.Distance(m_transform.position, originFlightPoint) < 200)
                {
                    gone = true;
                }
            }
        }
    }

    //其他輔助功能
    private void HP_Manager()
    {
        // This runs only while isLive is set. Clearing the commander's isLive_Enemy entry ends an
        // interceptor's pursuit of this plane.
        if (hp_Aircraft <= 0)
        {
            isLive = false;
            if (isEnemy) enemyCommander.isLive_Enemy[id_Aircraft] = false;

            //如果為防衛照片所根據之飛機點，若被敵方毀壞則銷毀
            if (isMissionPoint && !COT_MissionPoint)
            {
                // A mission-point plane is removed 15 s after death.
                Destroy(gameObject, 15f);
                COT_MissionPoint = true;
            }
            damageSmoke.SetActive(true);
        }
    }

    /// <summary>
    /// A dead plane rolls 1° per second and keeps moving forward at its speed until water or land
    /// removes it.
    /// </summary>
    private void FallToLand()
    {
        m_transform.Rotate(0, 0, Time.deltaTime * -1);
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocityAircraft);
    }
    //HE物件碰到飛機
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("HE"))
        {
            // Random.Range on ints excludes the maximum, so HE deals 80 to 100. Hits still count
            // after death.
            hp_Aircraft -= Random.Range(80, 101);
        }
        if (other.gameObject.CompareTag("Bullet"))
        {
            // Bullets deal 35 to 49. Three bullets, at least 105, bring down any 100 hp fighter,
            // while two, at most 98, never do. A 150 hp bomber takes two HE hits, at least 160.
            hp_Aircraft -= Random.Range(35, 50);
        }
        if (other.gameObject.CompareTag("Land"))
        {
            // Touching land explodes the plane and removes it 0.2 s later, whether it was alive or
            // not.
            Instantiate(explosion, m_transform.position, m_transform.rotation);
            Destroy(gameObject, 0.2f);
        }
    }

    void Update()
    {
        //經常性執行項目
        if (isLive)
        {
            if (flightToPlayerShip) FlyToPlayerShip();
            if (flightToIndicatedPoints) FlyToCustomPoints();
            if (shootDownEnemy) ShootDownEnemy();

            HP_Manager();

            // This is the main forward step for a live plane, made after steering so it uses this
            // frame's heading.
            m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocityAircraft);
        }
        else
        {
            FallToLand();
        }
        // COT_WaterExplosion keeps this to a single splash. Setting hp to 0 lets HP_Manager mark
        // the plane dead on the next frame if it is still alive, before the plane goes 0.2 s later.
        if (m_transform.position.y <= 0 && !COT_WaterExplosion)
        {
            Instantiate(waterExplosion, m_transform.position, Quaternion.Euler(m_transform.up));
            hp_Aircraft = 0;
            COT_WaterExplosion = true;
            Destroy(gameObject, 0.2f);
        }
    }
}
