/*
 * Drives one torpedo from spawn to explosion: Start aims it at a random point 5 to 250 units ahead
 * of the player ship, and Update moves it forward while pulling it down to the waterline, then
 * holds it there level. A hit on a Ship-tagged collider spawns one water explosion. Until then it
 * draws a red marker over itself on screen, and it destroys itself 30 seconds after spawn or 0.2
 * seconds after exploding.
 */
using UnityEngine;

public class Ctrl_Torpedo_NE : MonoBehaviour
{
    private bool isExploded;
    public Texture image_TI;
    public GameObject waterExplosion;
    private MissionManager_NE missionManager;
    private MissionClientManager_NE missionClient;
    private Transform pos_View;
    private Transform playerShip;
    private Transform m_transform;
    private GUIStyle styleInfo;
    private GUIContent contentDistance;
    private GUIContent contentRotation;
    private Vector2 sizeDistance;
    private Vector2 sizeRotation;
    private bool COT_Explosion;
    private int size_TI;
    void Start()
    {
        m_transform = transform;
        missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
        missionClient = GameObject.Find("MissionClientManager_NE").GetComponent<MissionClientManager_NE>();
        pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();
        playerShip = GameObject.Find("PlayerShip_NE").GetComponent<Transform>();
        m_transform.LookAt(playerShip.TransformPoint(Vector3.forward * Random.Range(5f, 250f)));
        Invoke("ColliderReady", 3f);
        Destroy(gameObject, 30f);
        Init_GUI();
    }
    void Init_GUI()
    {
        size_TI = Screen.height / 35;
        styleInfo = new GUIStyle();
        styleInfo.richText = true;
        styleInfo.fontSize = Screen.height / 55;
        styleInfo.normal.textColor = Color.red;
        styleInfo.fontStyle = FontStyle.Bold;
    }
    void OnGUI()
    {
        if (isExploded == false && missionManager.missionFinished == false && missionClient.menuOn == false)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 direction = pos_View.position - transform.position;
            float dot = Vector3.Dot(direction, pos_View.forward);
            // A non-positive dot means the torpedo lies in front of the view; the marker is drawn
            // only then, only inside a half-marker margin from the screen edges, and only beyond
            // 10 units.
            if (dot <= 0)
            {
                if (screenPos.x >= size_TI * 0.5f && screenPos.x <= Screen.width - size_TI * 0.5f && screenPos.y >= size_TI * 0.5f && screenPos.y <= Screen.height - size_TI * 0.5f)
                {
                    if (Vector3.Distance(transform.position, pos_View.position) > 10f)
                    {
                        // GUI coordinates start at the top left, so the screen Y is flipped.
                        GUI.DrawTexture(new Rect(screenPos.x - size_TI * 0.5f, Screen.height - screenPos.y - size_TI * 0.5f, size_TI, size_TI), image_TI, ScaleMode.StretchToFill, true, 0f);
                    }
                }            
            }
        }
    }
    void ColliderReady()
    {
        gameObject.GetComponent<SphereCollider>().radius = 0.5f;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ship"))
        {
            // Keeps to one explosion even if further Ship triggers are entered before destruction.
            if (COT_Explosion == false)
            {
                Instantiate(waterExplosion, m_transform.position, m_transform.rotation);
                isExploded = true;
                COT_Explosion = true;
            }
        }
    }
    void Update ()
    {
	    if(isExploded == false)
        {
            if(m_transform.position.y > 0f)
            {
                // Above the water it moves about 45 units per second forward (150 × 0.3) and about
                // 5 per second along its local down (50 × 0.1).
                m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * 0.3f);
                m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.up * -50f), Time.deltaTime * 0.1f);
            }
            else
            {
                m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * 0.3f);
                if (m_transform.position.y <= 0f)
                {
                    // At or below zero it is pulled toward 3 units above, at about 15 units per
                    // second, and pitched 35 degrees per second toward level by comparing the
                    // heights of points 5 units ahead and behind.
                    m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.up * 3f), Time.deltaTime * 5f);
                    if (m_transform.TransformPoint(Vector3.forward * 5f).y > m_transform.TransformPoint(Vector3.forward * -5f).y)
                    {
                        m_transform.Rotate(Time.deltaTime * 35f, 0f, 0f);
                    }
                    if (m_transform.TransformPoint(Vector3.forward * 5f).y < m_transform.TransformPoint(Vector3.forward * -5f).y)
                    {
                        m_transform.Rotate(Time.deltaTime * -35f, 0f, 0f);
                    }
                }             
            }
        }
        else
        {
            // Destroy is requested again every frame until the 0.2 second delay runs out.
            Destroy(gameObject, 0.2f);
        }
        
    }
}
