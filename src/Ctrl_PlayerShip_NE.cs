/*
 * Drives the player's ship each frame: while live it creeps forward, works out which side each
 * target lies on, shows the chosen gun's indicator, applies damage effects and totals the main and
 * side HE; once dead it only sinks. OnGUI draws the hull percentage, gun selectors with ammo
 * counts, turn buttons, ad buttons and a telescope toggle. Its choices flow back through the
 * shared selected_Gun, fire and observer flags, which Converter_GUIImages and IndicatorConverter
 * read. Trigger hits lower hp_Ship, and HP_Manager turns that into effects and mission failure.
 * Start must find the mission, ads and view objects by name before OnGUI or Update use them.
 */
using UnityEngine;

public class Ctrl_PlayerShip_NE : MonoBehaviour
{
    /// <summary>
    /// Gates the whole per-frame simulation in Update; once false the ship only sinks, and nothing
    /// here sets it back to true.
    /// </summary>
    public bool isLive;
    /// <summary>
    /// Hull points with 500 treated as full: OnGUI shows hp_Ship / 5 as a percentage and offers the
    /// repair button whenever the value differs from 500.
    /// </summary>
    public int hp_Ship;
    public Transform point_MainTarget;
    /// <summary>
    /// Set by Indicator_TargetLR from which side point is nearer; the flags keep their last values
    /// when the target is equally far from both sides.
    /// </summary>
    public bool mainTargetIsLeft, mainTargetIsRight;
    public Transform point_SideTarget;
    public bool sideTargetIsLeft, sideTargetIsRight;
    public Transform point_FlakTarget;
    public bool flakTargetIsLeft, flakTargetIsRight;
    public Transform point_AATarget;
    public bool aaTargetIsLeft, aaTargetIsRight;
    public Transform point_LeftSide;
    public Transform point_RightSide;
    public bool aimTarget;
    /// <summary>
    /// 0 means no gun (telescope mode), and 1 to 4 pick main, side, flak and AA; OnGUI,
    /// Converter_GUIImages and IndicatorConverter all branch on it.
    /// </summary>
    public int selected_Gun;
    public int amount_MainGunHE;
    public int amount_SideGunHE;
    public int amount_FlakGunHE;
    public int amount_AAGunBullet;
    /// <summary>
    /// Main plus side HE, taken once in Start; the ammunition button appears when total_HE falls
    /// below 30 percent of it.
    /// </summary>
    private int init_HE;
    /// <summary>
    /// Recomputed each live frame in Update; flak and AA ammo are not part of it.
    /// </summary>
    private int total_HE;
    public bool fire_MainGun;
    public bool fire_SideGun;
    public bool fire_FlakGun;
    public bool fire_AAGun;
    public bool onMultipleRocketLauncher;
    public GameObject multipleRocketLauncher;
    public GameObject radar;
    public int count_CallFighter;
    public GameObject fighter;
    /// <summary>
    /// Textures actually drawn on the gun buttons, picked on each OnGUI pass by Converter_GUIImages
    /// from the plain and _S pairs below.
    /// </summary>
    private Texture image_MainGun_Selected;
    private Texture image_SideGun_Selected;
    private Texture image_FlakGun_Selected;
    private Texture image_AAGun_Selected;
    /// <summary>
    /// The plain texture marks the selected gun and the _S texture marks the others.
    /// </summary>
    public Texture image_MainGun, image_MainGun_S;
    public Texture image_SideGun, image_SideGun_S;
    public Texture image_FlakGun, image_FlakGun_S;
    public Texture image_AAGun, image_AAGun_S;
    public Texture image_TargetViewEdge;
    public Texture renderTexture_TargetView;
    public Texture ads_FixingShip;
    public Texture ads_ResupplyingHE;
    public Texture ads_CallFighter;
    public Texture ads_MultipleRocketLauncher;
    /// <summary>
    /// Set once in Init_GUI to the plain turn textures and not changed afterwards.
    /// </summary>
    private Texture image_ShipTurnLeft_Selected;
    private Texture image_ShipTurnRight_Selected;
    public Texture image_ShipTurnLeft, image_ShipTurnLeft_S;
    public Texture image_ShipTurnRight, image_ShipTurnRight_S;
    public Texture image_ShipInformation;
    /// <summary>
    /// Toggled by the telescope button; picking any gun clears it.
    /// </summary>
    public bool observerIsSelected;
    private Texture button_TelescopeSelected;
    public Texture button_Telescope, button_Telescope_S;
    public Transform point_Observer;

    public GameObject indicator_MainGunTarget;
    public GameObject indicator_SideGunTarget;
    public GameObject indicator_FlakGunTarget;
    public GameObject indicator_AAGunTarget;
    public GameObject effect_ShipSmoke;
    public GameObject effect_ShipDamage_01;
    public GameObject effect_ShipDamage_02;
    private MissionManager_NE missionManager;
    private UnityAds_NE unityAds;
    private Transform pos_View;
    private Transform m_transform;
    private GUIStyle styleButton, styleNum;
    /// <summary>
    /// Measured label sizes used to centre text under the buttons; most ammo counts and top-row
    /// labels reuse sizeButton1 for their offset.
    /// </summary>
    private GUIContent contentButton1, contentButton2, contentButton3, contentButton4;
    private Vector2 sizeButton1, sizeButton2, sizeButton3, sizeButton4;
    private string str_MainGun = "Main 380mm";
    private string str_SideGun = "Side 150mm";
    private string str_FlakGun = "Flak 88mm";
    private string str_AAGun = "AA 20mm";
    /// <summary>
    /// This is computed once, in Init_GUI, so a later screen size change does not
    /// resize the buttons.
    /// </summary>
    private float buttonSize;

    void Start()
    {
        // Each lookup below needs a scene object with exactly that name.
        m_transform = transform;
        missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
        unityAds = GameObject.Find("UnityAds_NE").GetComponent<UnityAds_NE>();
        pos_View = GameObject.Find("MissionView_NE").GetComponent<Transform>();
        // Snapshot of the opening load; later changes to the amounts do not move it, so the
        // resupply threshold stays tied to the starting ammo.
        init_HE = amount_MainGunHE + amount_SideGunHE;
        // All indicators start hidden; IndicatorConverter shows one only once a gun is chosen.
        indicator_MainGunTarget.SetActive(false);
        indicator_SideGunTarget.SetActive(false);
        indicator_FlakGunTarget.SetActive(false);
        indicator_AAGunTarget.SetActive(false);
        Init_GUI();
    }

    void Init_GUI()
    {
        // Integer division happens before the float conversion: a 1921-pixel-wide screen gives 96,
        // not 96.05.
        buttonSize = Screen.width / 20;
        styleButton = new GUIStyle();
        styleButton.richText = true;
        // Font sizes follow screen height with integer division, e.g. 1080 / 55 = 19 here and 1080
        // / 25 = 43 for styleNum.
        styleButton.fontSize = Screen.height / 55;
        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;
        styleNum = new GUIStyle();
        styleNum.richText = true;
        styleNum.fontSize = Screen.height / 25;
        styleNum.normal.textColor = Color.white;
        styleNum.fontStyle = FontStyle.Bold;
        contentButton1 = new GUIContent(str_MainGun);
        sizeButton1 = styleButton.CalcSize(contentButton1);
        contentButton2 = new GUIContent(str_SideGun);
        sizeButton2 = styleButton.CalcSize(contentButton2);
        contentButton3 = new GUIContent(str_FlakGun);
        sizeButton3 = styleButton.CalcSize(contentButton3);
        contentButton4 = new GUIContent(str_AAGun);
        sizeButton4 = styleButton.CalcSize(contentButton4);
        image_ShipTurnLeft_Selected = image_ShipTurnLeft;
        image_ShipTurnRight_Selected = image_ShipTurnRight;
    }

    void OnGUI()
    {
        // Nothing is drawn, and no button can act, after the mission ends or while the manager
        // hides the GUI.
        if (missionManager.missionFinished == false && missionManager.hide_GUI == false)
        {
            // Textures are refreshed before drawing, so a selection made on the previous pass
            // shows now.
            Converter_GUIImages();
            GUI.Label(new Rect(Screen.width * 0.2f - buttonSize * 2.5f, 0f, buttonSize * 5f, buttonSize * 5f), image_ShipInformation, styleButton);
            // Integer percentage: 347 hull points show as 69%, anything from 495 to 499 still
            // shows 99%, and only 500 shows 100%.
            GUI.Label(new Rect(Screen.width * 0.2f - sizeButton4.x * 0.4f, Screen.height / 15, buttonSize * 3f, buttonSize * 3f), (hp_Ship / 5).ToString() + "%", styleButton);

            // The target camera view appears only for the main and side guns; the edge texture is
            // drawn second, so it frames the view.
            if(selected_Gun == 1 || selected_Gun == 2)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - buttonSize * 1.25f, buttonSize * 0.1f, buttonSize * 2.5f, buttonSize * 2.5f), renderTexture_TargetView);
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - buttonSize * 1.25f, buttonSize * 0.1f, buttonSize * 2.5f, buttonSize * 2.5f), image_TargetViewEdge);
            }

            // Only a label: it shows FIRE or CEASE from the selected gun's fire flag and changes
            // no state itself.
            if (selected_Gun == 1)
            {
                if (fire_MainGun == false)
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "FIRE", styleButton);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "CEASE", styleButton);
                }
            }

            if (selected_Gun == 2)
            {
                if (fire_SideGun == false)
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "FIRE", styleButton);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "CEASE", styleButton);
                }
            }

            if (selected_Gun == 3)
            {
                if (fire_FlakGun == false)
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "FIRE", styleButton);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "CEASE", styleButton);
                }
            }

            if (selected_Gun == 4)
            {
                if (fire_AAGun == false)
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "FIRE", styleButton);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width * 0.15f - sizeButton4.x * 0.4f, Screen.height * 11.3f / 15, buttonSize * 3f, buttonSize * 3f), "CEASE", styleButton);
                }
            }

            // Picking a gun clears the other guns' fire flags and leaves observer mode, but keeps
            // its own flag, so a gun that is already firing stays firing when reselected.
            if (GUI.Button(new Rect(Screen.width * 0.1f - buttonSize * 0.5f, Screen.height / 15 + buttonSize, buttonSize, buttonSize), image_MainGun_Selected, styleButton))
            {
                selected_Gun = 1;
                fire_SideGun = false;
                fire_FlakGun = false;
                fire_AAGun = false;
                observerIsSelected = false;
            }
            GUI.Label(new Rect(Screen.width * 0.1f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize, buttonSize, buttonSize), str_MainGun, styleButton);
            // The ammo count sits one button height below the gun name.
            GUI.Label(new Rect(Screen.width * 0.1f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize + buttonSize, buttonSize, buttonSize), amount_MainGunHE.ToString(), styleButton);

            if (GUI.Button(new Rect(Screen.width * 0.17f - buttonSize * 0.5f, Screen.height / 15 + buttonSize, buttonSize, buttonSize), image_SideGun_Selected, styleButton))
            {
                selected_Gun = 2;
                fire_MainGun = false;
                fire_FlakGun = false;
                fire_AAGun = false;
                observerIsSelected = false;
            }
            GUI.Label(new Rect(Screen.width * 0.17f - sizeButton2.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize, buttonSize, buttonSize), str_SideGun, styleButton);
            GUI.Label(new Rect(Screen.width * 0.17f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize + buttonSize, buttonSize, buttonSize), amount_SideGunHE.ToString(), styleButton);

            if (GUI.Button(new Rect(Screen.width * 0.24f - buttonSize * 0.5f, Screen.height / 15 + buttonSize, buttonSize, buttonSize), image_FlakGun_Selected, styleButton))
            {
                selected_Gun = 3;
                fire_MainGun = false;
                fire_SideGun = false;
                fire_AAGun = false;
                observerIsSelected = false;
            }
            GUI.Label(new Rect(Screen.width * 0.24f - sizeButton3.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize, buttonSize, buttonSize), str_FlakGun, styleButton);
            GUI.Label(new Rect(Screen.width * 0.24f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize + buttonSize, buttonSize, buttonSize), amount_FlakGunHE.ToString(), styleButton);

            if (GUI.Button(new Rect(Screen.width * 0.31f - buttonSize * 0.5f, Screen.height / 15 + buttonSize, buttonSize, buttonSize), image_AAGun_Selected, styleButton))
            {
                selected_Gun = 4;
                fire_MainGun = false;
                fire_SideGun = false;
                fire_FlakGun = false;
                observerIsSelected = false;
            }
            GUI.Label(new Rect(Screen.width * 0.31f - sizeButton4.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize, buttonSize, buttonSize), str_AAGun, styleButton);
            GUI.Label(new Rect(Screen.width * 0.31f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30 + buttonSize + buttonSize, buttonSize, buttonSize), amount_AAGunBullet.ToString(), styleButton);


            // RepeatButton returns true on every frame it is held, so the ship turns 2 degrees per
            // second about its local Y axis, negative for left.
            if(GUI.RepeatButton(new Rect(Screen.width * 0.4f - buttonSize * 0.5f, Screen.height * 13 / 15, buttonSize, buttonSize), image_ShipTurnLeft_Selected, styleButton))
            {
                m_transform.Rotate(0f, Time.deltaTime * -2f, 0f);
            }
            if(GUI.RepeatButton(new Rect(Screen.width * 0.6f - buttonSize * 0.5f, Screen.height * 13 / 15, buttonSize, buttonSize), image_ShipTurnRight_Selected, styleButton))
            {
                m_transform.Rotate(0f, Time.deltaTime * 2f, 0f);
            }

            // Each ad button passes its request by setting its own flag on the shared ads
            // component and then calling ShowAds.
            if(hp_Ship != 500)
            {
                if (GUI.Button(new Rect(Screen.width * 0.65f - buttonSize * 0.5f, Screen.height / 15, buttonSize, buttonSize), ads_FixingShip, styleButton))
                {
                    unityAds.ads_FixingShip = true;
                    unityAds.ShowAds();
                }
                GUI.Label(new Rect(Screen.width * 0.65f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30, buttonSize, buttonSize), "FIX SHIP", styleButton);
            }
            // With init_HE at 100 the threshold is 30.0, so the button first shows when total_HE
            // reaches 29.
            if (total_HE < init_HE * 0.3)
            {
                if (GUI.Button(new Rect(Screen.width * 0.72f - buttonSize * 0.5f, Screen.height / 15, buttonSize, buttonSize), ads_ResupplyingHE, styleButton))
                {
                    unityAds.ads_ResupplyingHE = true;
                    unityAds.ShowAds();
                }
                GUI.Label(new Rect(Screen.width * 0.72f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30, buttonSize, buttonSize), "AMMUNITION", styleButton);
            }
            // Hidden for good once Set_MultipleRocketLauncher has run.
            if(onMultipleRocketLauncher == false)
            {
                if (GUI.Button(new Rect(Screen.width * 0.79f - buttonSize * 0.5f, Screen.height / 15, buttonSize, buttonSize), ads_MultipleRocketLauncher, styleButton))
                {
                    unityAds.ads_MultipleRocketLauncher = true;
                    unityAds.ShowAds();
                }
                GUI.Label(new Rect(Screen.width * 0.79f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30, buttonSize, buttonSize), "      MLR      ", styleButton);
            }
            // The fighter button has no condition and is drawn on every GUI pass.
            if (GUI.Button(new Rect(Screen.width * 0.86f - buttonSize * 0.5f, Screen.height / 15, buttonSize, buttonSize), ads_CallFighter, styleButton))
            {
                unityAds.ads_CallFighter = true;
                unityAds.ShowAds();
            }
            GUI.Label(new Rect(Screen.width * 0.86f - sizeButton1.x * 0.5f, Screen.height * 1.5f / 30, buttonSize, buttonSize), "FIGHTER", styleButton);

            // Clears the gun selection and all fire flags, then toggles observer mode; with
            // selected_Gun at 0 every gun button shows its _S texture.
            if(GUI.Button(new Rect(Screen.width * 13.5f/15 - buttonSize * 0.5f, Screen.height * 6/15, buttonSize * 1.5f, buttonSize * 1.5f), button_TelescopeSelected, styleButton))
            {
                selected_Gun = 0;
                fire_MainGun = false;
                fire_SideGun = false;
                fire_FlakGun = false;
                fire_AAGun = false;

                if(observerIsSelected == false)
                {
                    observerIsSelected = true;
                }
                else
                {
                    observerIsSelected = false;
                }
            }
        }
    }

    /// <summary>
    /// Only values 0 to 4 match a branch; any other selected_Gun keeps the textures from the
    /// previous call, which are null before the first match.
    /// </summary>
    void Converter_GUIImages()
    {
        if (selected_Gun == 0)
        {
            image_MainGun_Selected = image_MainGun_S;
            image_SideGun_Selected = image_SideGun_S;
            image_FlakGun_Selected = image_FlakGun_S;
            image_AAGun_Selected = image_AAGun_S;
        }
        if(selected_Gun == 1)
        {
            image_MainGun_Selected = image_MainGun;
            image_SideGun_Selected = image_SideGun_S;
            image_FlakGun_Selected = image_FlakGun_S;
            image_AAGun_Selected = image_AAGun_S;
        }
        if (selected_Gun == 2)
        {
            image_MainGun_Selected = image_MainGun_S;
            image_SideGun_Selected = image_SideGun;
            image_FlakGun_Selected = image_FlakGun_S;
            image_AAGun_Selected = image_AAGun_S;
        }
        if (selected_Gun == 3)
        {
            image_MainGun_Selected = image_MainGun_S;
            image_SideGun_Selected = image_SideGun_S;
            image_FlakGun_Selected = image_FlakGun;
            image_AAGun_Selected = image_AAGun_S;
        }
        if (selected_Gun == 4)
        {
            image_MainGun_Selected = image_MainGun_S;
            image_SideGun_Selected = image_SideGun_S;
            image_FlakGun_Selected = image_FlakGun_S;
            image_AAGun_Selected = image_AAGun;
        }
        // Same convention as the guns: the plain texture while active, the _S texture while not.
        if(observerIsSelected == true)
        {
            button_TelescopeSelected = button_Telescope;
        }
        if(observerIsSelected == false)
        {
            button_TelescopeSelected = button_Telescope_S;
        }
    }

    /// <summary>
    /// Side is decided by comparing each target point's distance to the left and right reference
    /// points; a target 40 from left and 60 from right is marked left.
    /// </summary>
    void Indicator_TargetLR()
    {   // Main
        if(Vector3.Distance(point_MainTarget.position, point_LeftSide.position) < Vector3.Distance(point_MainTarget.position, point_RightSide.position))
        {
            mainTargetIsLeft = true;
            mainTargetIsRight = false;
        }
        if (Vector3.Distance(point_MainTarget.position, point_LeftSide.position) > Vector3.Distance(point_MainTarget.position, point_RightSide.position))
        {
            mainTargetIsLeft = false;
            mainTargetIsRight = true;
        }
        // Side
        if (Vector3.Distance(point_SideTarget.position, point_LeftSide.position) < Vector3.Distance(point_SideTarget.position, point_RightSide.position))
        {
            sideTargetIsLeft = true;
            sideTargetIsRight = false;
        }
        if (Vector3.Distance(point_SideTarget.position, point_LeftSide.position) > Vector3.Distance(point_SideTarget.position, point_RightSide.position))
        {
            sideTargetIsLeft = false;
            sideTargetIsRight = true;
        }
        // Flak
        if (Vector3.Distance(point_FlakTarget.position, point_LeftSide.position) < Vector3.Distance(point_FlakTarget.position, point_RightSide.position))
        {
            flakTargetIsLeft = true;
            flakTargetIsRight = false;
        }
        if (Vector3.Distance(point_FlakTarget.position, point_LeftSide.position) > Vector3.Distance(point_FlakTarget.position, point_RightSide.position))
        {
            flakTargetIsLeft = false;
            flakTargetIsRight = true;
        }
        // AA
        if (Vector3.Distance(point_AATarget.position, point_LeftSide.position) < Vector3.Distance(point_AATarget.position, point_RightSide.position))
        {
            aaTargetIsLeft = true;
            aaTargetIsRight = false;
        }
        if (Vector3.Distance(point_AATarget.position, point_LeftSide.position) > Vector3.Distance(point_AATarget.position, point_RightSide.position))
        {
            aaTargetIsLeft = false;
            aaTargetIsRight = true;
        }
    }

    /// <summary>
    /// With selected_Gun at 0 or above 4 no branch runs, so the last indicator shown stays visible.
    /// </summary>
    void IndicatorConverter()
    {
        if (selected_Gun == 1)
        {
            indicator_MainGunTarget.SetActive(true);
            indicator_SideGunTarget.SetActive(false);
            indicator_FlakGunTarget.SetActive(false);
            indicator_AAGunTarget.SetActive(false);
        }
        if (selected_Gun == 2)
        {
            indicator_MainGunTarget.SetActive(false);
            indicator_SideGunTarget.SetActive(true);
            indicator_FlakGunTarget.SetActive(false);
            indicator_AAGunTarget.SetActive(false);
        }
        if (selected_Gun == 3)
        {
            indicator_MainGunTarget.SetActive(false);
            indicator_SideGunTarget.SetActive(false);
            indicator_FlakGunTarget.SetActive(true);
            indicator_AAGunTarget.SetActive(false);
        }
        if (selected_Gun == 4)
        {
            indicator_MainGunTarget.SetActive(false);
            indicator_SideGunTarget.SetActive(false);
            indicator_FlakGunTarget.SetActive(false);
            indicator_AAGunTarget.SetActive(true);
        }
    }

    /// <summary>
    /// Setting the flag also removes the MLR ad button from OnGUI, and the radar object is swapped
    /// out for the launcher.
    /// </summary>
    public void Set_MultipleRocketLauncher()
    {
        onMultipleRocketLauncher = true;
        multipleRocketLauncher.SetActive(true);
        radar.SetActive(false);
    }
    /// <summary>
    /// Reachable from the F key in Update; each call adds three fighter instances, all facing the
    /// same way as the view.
    /// </summary>
    public void Call_Fighter()
    {
        // The fighters are placed relative to the view transform, 300 units up, one 150 behind and
        // two 150 ahead, the last of them 150 to the right.
        Instantiate(fighter, pos_View.TransformPoint(Vector3.forward * -150f + Vector3.up * 300f), pos_View.rotation);
        Instantiate(fighter, pos_View.TransformPoint(Vector3.forward * 150f + Vector3.up * 300f), pos_View.rotation);
        Instantiate(fighter, pos_View.TransformPoint(Vector3.forward * 150f + Vector3.right * 150f + Vector3.up * 300f), pos_View.rotation);
    }
    void ShipController()
    {
        // A Lerp toward a point that is always 10 units ahead moves 10 × 3 × deltaTime, about 30
        // units per second (0.5 units in a 1/60 s frame); Lerp clamps t at 1, so a frame longer
        // than 1/3 s still moves only 10.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10f), Time.deltaTime * 3f);
    }

    void HP_Manager()
    {
        // Death sets mission status -1 and clamps hp at 0; Update stops calling HP_Manager once
        // isLive is false, so this block takes effect once.
        if (hp_Ship <= 0)
        {
            isLive = false;
            missionManager.missionStatus = -1;
            hp_Ship = 0;

        }
        // The light effect is shown below 490 and the heavy one below 250, and both switch off
        // again if hp rises; activeSelf is checked, so SetActive runs only on a change.
        if (hp_Ship < 490)
        {
            if(effect_ShipDamage_01.activeSelf == false)
            {
                effect_ShipDamage_01.SetActive(true);
            }
        }
        else
        {
            if(effect_ShipDamage_01.activeSelf == true)
            {
                effect_ShipDamage_01.SetActive(false);
            }
        }
        if (hp_Ship < 250)
        {
            if (effect_ShipDamage_02.activeSelf == false)
            {
                effect_ShipDamage_02.SetActive(true);
            }
        }
        else
        {
            if (effect_ShipDamage_02.activeSelf == true)
            {
                effect_ShipDamage_02.SetActive(false);
            }
        }
    }

    void SinkToSea()
    {
        // Same Lerp pattern as ShipController: aiming 15 units down in local space with t = 0.15 ×
        // deltaTime sinks the ship about 2.25 units per second.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.up * -15f), Time.deltaTime * 0.15f);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("HE"))
        {
            // Random.Range with int arguments excludes the upper bound, so each hit costs 20 to
            // 40; a full 500 hull therefore takes 13 to 25 hits.
            hp_Ship -= Random.Range(20, 41);
        }
        if (other.gameObject.CompareTag("Torpedo"))
        {
            hp_Ship -= Random.Range(20, 41);
        }
    }
    void Update()
    {
        // Re-finds the main target by name whenever the reference is null, which in Unity includes
        // a destroyed object.
        if (point_MainTarget == null)
        {
            point_MainTarget = GameObject.Find("MainTarget_NE").GetComponent<Transform>();
        }
        if (isLive == true)
        {
            ShipController();
            Indicator_TargetLR();
            IndicatorConverter();
            HP_Manager();

            // Updated only while live and after HP_Manager, so the ammunition threshold check
            // freezes at its last value after death.
            total_HE = amount_MainGunHE + amount_SideGunHE;
        }
        else
        {
            SinkToSea();
        }
        // These key checks run whether or not the ship is live; Delete zeroes the hull, and
        // HP_Manager ends the mission on the next frame.
        if (Input.GetKeyDown("a"))
        {
            aimTarget = true;
        }
        if (Input.GetKeyDown("delete"))
        {
            hp_Ship = 0;
        }
        if (Input.GetKeyDown("m"))
        {
            Set_MultipleRocketLauncher();
        }
        if (Input.GetKeyDown("f"))
        {
            Call_Fighter();
        }
    }
}
