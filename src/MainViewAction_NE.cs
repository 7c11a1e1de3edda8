/*
 * Runs a timed intro camera sequence for the main view, one fixed step at a time. Phases 1 to 4
 * follow elapsed time (under 9 s, 9 to 15 s, 15 to 25 s, then 25 s on). In each phase the view
 * lerps toward an offset from one of two scene objects while looking at one of them. OnGUI shows
 * intro text during phases 1 and 2. Phase 4 turns on the main client's GUI once. Phase 5 is set
 * only from outside; it flies the view to the map point and shows the map.
 */
using UnityEngine;

public class MainViewAction_NE : MonoBehaviour {

	MainClientManager_NE mainClient;

	Transform pos_View;

	Transform pos_Bismarck;
	Transform pos_Spitfire;

	public Transform point_MapView;

	public GameObject map;

	/// <summary>
	/// Computed once in Init_GUI, so later screen resizes do not change the title box size.
	/// </summary>
	int titleSize;
	
	GUIStyle styleButton;
	GUIStyle styleInfo;

	string str_Intro1= "", str_Intro2= "";

	/// <summary>
	/// Phases 4 and 5 stop the timer from advancing and from rewriting this value, so a 5 set
	/// elsewhere stays.
	/// </summary>
	public int mainViewActionProcess = 0;
	float timeMainViewAction = 0;

	bool COT_MainClient = false;


	void Awake()
	{
		mainClient = GameObject.Find("MainClientManager_NE").GetComponent<MainClientManager_NE>();

		pos_View = GameObject.Find("MainView_NE").GetComponent<Transform>();

		pos_Bismarck = GameObject.Find("Main_Bismarck_NE").GetComponent<Transform>();
		pos_Spitfire = GameObject.Find("Main_Spitfire_NE").GetComponent<Transform>();

		map.SetActive(false);

		Init_GUI();
	}

	
	void Init_GUI()
	{
		// The title box is a third of the screen height tall and twice that wide, and its x offset
		// centres it horizontally.
		titleSize = Screen.height/3;
		styleButton = new GUIStyle();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height/45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;

		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height/45;
		styleInfo.normal.textColor = Color.white;
		styleInfo.fontStyle = FontStyle.BoldAndItalic;
	}


	void OnGUI()
	{
		if (mainViewActionProcess == 1 || mainViewActionProcess == 2)
		{
			// The box centre sits at 10% of the screen height from the top. In phase 2 both
			// strings draw into this same box, one over the other.
			GUI.Label(new Rect(Screen.width*0.5f-titleSize, Screen.height - Screen.height*0.9f -titleSize*0.5f, titleSize*2.0f, titleSize), str_Intro1, styleInfo);
		}

		if (mainViewActionProcess == 2)
		{
			GUI.Label(new Rect(Screen.width*0.5f-titleSize, Screen.height - Screen.height*0.9f -titleSize*0.5f, titleSize*2.0f, titleSize), str_Intro2, styleInfo);
		}
	}

	
	void MainViewAction()
	{
		if (mainViewActionProcess != 4 && mainViewActionProcess != 5)
		{

			timeMainViewAction = timeMainViewAction + Time.deltaTime;

			if (timeMainViewAction < 9.0f)
			{
				mainViewActionProcess = 1;
			}
			
			if (timeMainViewAction >= 9.0f && timeMainViewAction < 15.0f)
			{
				mainViewActionProcess = 2;
			}
			
			if (timeMainViewAction >= 15.0f && timeMainViewAction < 25.0f)
			{
				mainViewActionProcess = 3;
			}
			
			if (timeMainViewAction >= 25.0f)
			{
				mainViewActionProcess = 4;
			}
		}


		if (mainViewActionProcess == 1)
		{
			pos_View.position = Vector3.Lerp(pos_View.position, pos_Spitfire.TransformPoint(Vector3.forward*2.0f +Vector3.up*0.15f +Vector3.right*-0.5f), Time.deltaTime*1.0f);
			pos_View.LookAt(pos_Spitfire.position);
		}

		
		if (mainViewActionProcess == 2)
		{
			pos_View.position = Vector3.Lerp(pos_View.position, pos_Spitfire.TransformPoint(Vector3.up*0.1f +Vector3.right*-0.1f), Time.deltaTime*1.0f);
			pos_View.LookAt(pos_Bismarck.position);
		}

		
		if (mainViewActionProcess == 3)
		{
			pos_View.position = Vector3.Lerp(pos_View.position, pos_Bismarck.TransformPoint(Vector3.forward*150.0f +Vector3.up*50.0f +Vector3.right*-150.0f), Time.deltaTime*0.5f);
			pos_View.LookAt(pos_Spitfire.position);
		}

		
		if (mainViewActionProcess == 4)
		{
			pos_View.position = Vector3.Lerp(pos_View.position, pos_Bismarck.TransformPoint(Vector3.forward*40.0f +Vector3.up*5.0f +Vector3.right*-10.0f), Time.deltaTime*0.5f);

			pos_View.LookAt(pos_Bismarck.TransformPoint(Vector3.forward*15.0f));

			// The flag lets the GUI switch happen only on the first phase-4 step.
			if (!COT_MainClient)
			{
				mainClient.onGUI = true;
				COT_MainClient = true;
			}
		}


		if (mainViewActionProcess == 5)
		{
			// With a 0.02 s step, a factor of 1.5*deltaTime closes about 3% of the remaining gap
			// per step, so the view eases in.
			pos_View.position = Vector3.Lerp(pos_View.position, point_MapView.position, Time.deltaTime*1.5f);
			pos_View.rotation = Quaternion.Lerp(pos_View.rotation, point_MapView.rotation, Time.deltaTime*1.5f);

			map.SetActive(true);
		}
	}


	void FixedUpdate()
	{
		MainViewAction();
	}
}
