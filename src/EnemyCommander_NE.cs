/*
 * Keeps a 31-slot table of enemy units shared with other scripts, hands out free slots, and gives
 * player units air targets among live fighters in turn. Each frame until the mission manager
 * reports the mission finished, it marks a unit type as limited once that type's operation is on
 * and its generated count passes a fixed cap.
 */
using UnityEngine;

public class EnemyCommander_NE : MonoBehaviour 
{
	public bool onFighterOperation_Enemy = false;
	public bool onSwordfishOperation_Enemy = false;
	public bool onBomberOperation_Enemy = false;
	
	public int count_GeneratedFighters_Enemy = 0;
	public int count_GeneratedSwordfishs_Enemy = 0;
	public int count_GeneratedBombers_Enemy = 0;
	
	bool limited_GenerateFighters_Enemy = false;
	bool limited_GenerateSwordfishs_Enemy = false;
	bool limited_GenerateBombers_Enemy = false;
	
	int number_LimitedFighters_Enemy = 5;
	int number_LimitedSwordfishs_Enemy = 12;
	int number_LimitedBombers_Enemy = 7;

	public GameObject fighter;
	public GameObject swordfish;
	public GameObject bomber;

	public Transform pos_UnitsGen;
	
	MissionManager_NE missionManager;
	
	float time_GenFighter = 0.0f;
	float time_GenSwordfish = 0.0f;
	float time_GenBomber = 0.0f;
	float wait_GenFighter;
	float wait_GenSwordfish;
	float wait_GenBomber;


	/// <summary>
	/// Slots run from 1 to 30. Slot 0 is never handed out, so an ID of 0 means no slot.
	/// </summary>
	public bool[] unitOn_Enemy = new bool[31];
	public bool[] isLive_Enemy = new bool[31];
	public int[] type_Enemy = new int[31]; //0=Fighter; 1=Swordfish; 2=Bomber
	public bool[] isSelected_Enemy = new bool[31];
	public Transform[] transform_Enemy = new Transform[31];

	/// <summary>
	/// Indexed by player unit ID; each entry holds the enemy slot that unit targets.
	/// </summary>
	public int[] myAirTargetID_Player = new int[31];
	public int[] myLandTargetID_Player = new int[31];
	
	public bool[] haveAirTarget_Player = new bool[31];


	void Start ()
	{
		missionManager = GameObject.Find("MissionManager_NE").GetComponent<MissionManager_NE>();
	}


	/// <summary>
	/// Claims the lowest free slot from 1 upward and marks it used before returning it. Returns 0
	/// when all 30 are taken.
	/// </summary>
	public int UnregisteredID_Enemy()
	{
		int id = 0;
		
		for (int i=1; i<=30; i++)
		{
			if (unitOn_Enemy[i] == false)
			{
				unitOn_Enemy[i] = true;
				id = i;
				break;
			}
		}

		return id;
	}


	/// <summary>
	/// Searches for the next live fighter after the unit's current target, then wraps to slot 1, so
	/// repeated calls cycle through fighters. If none is live, the previous target and flags stay
	/// unchanged.
	/// </summary>
	public void FindMyAirTarget_Player(int id)
	{
		for (int i = myAirTargetID_Player[id]+1; i < unitOn_Enemy.Length; i++)
		{
			if (isLive_Enemy[i] == true && type_Enemy[i] == 0)
			{
				myAirTargetID_Player[id] = i;
				isSelected_Enemy[i] = true;
				haveAirTarget_Player[id] = true;
				return;
			}
		}
		for (int i = 1; i < unitOn_Enemy.Length; i++)
		{
			if (isLive_Enemy[i] == true && type_Enemy[i] == 0)
			{
				myAirTargetID_Player[id] = i;
				isSelected_Enemy[i] = true;
				haveAirTarget_Player[id] = true;
				return;
			}
		}
	}

	public Transform FindMyTargetTransform_Player(int id)
	{
		Transform targetPos = null;

		if (transform_Enemy[myAirTargetID_Player[id]] != null)
		{
			targetPos = transform_Enemy[myAirTargetID_Player[id]];
		}

		return targetPos;
	}


	void EnemyOperation()
	{
		if (onFighterOperation_Enemy)
		{
			// The test is strict greater-than, so with a cap of 5 the fighter flag trips only when
			// the count reaches 6.
			if (limited_GenerateFighters_Enemy == false && count_GeneratedFighters_Enemy > number_LimitedFighters_Enemy)
			{
				limited_GenerateFighters_Enemy = true;
			}
		}
		
		if (onSwordfishOperation_Enemy)
		{
			if (limited_GenerateSwordfishs_Enemy == false && count_GeneratedSwordfishs_Enemy > number_LimitedSwordfishs_Enemy)
			{
				limited_GenerateSwordfishs_Enemy = true;
			}
		}
		
		if (onBomberOperation_Enemy)
		{
			if (limited_GenerateBombers_Enemy == false && count_GeneratedBombers_Enemy > number_LimitedBombers_Enemy)
			{
				limited_GenerateBombers_Enemy = true;
			}
		}
		
	}


	void Update ()
	{
		if (!missionManager.missionFinished)
		{
			EnemyOperation();
		}

	}
}
