/*
 * Drives a soldier's Animator by playing a named state chosen from a number. Awake plays a
 * starting state from init_Action. After that, on each frame, units that are not main-menu units
 * play the state matching the parent soldier's soldierStatus, using 0 to 9 while it lives and 10
 * to 14 once it is dead. Main-menu units keep only their starting state.
 */
using UnityEngine;

public class SoldierAnimator_NE : MonoBehaviour {

	private Ctrl_Soldier_NE soldier;

	private Animator animator;

	public int init_Action;
	//0 => Combat Idle
	//1 => Crouch Idle
	
	//8 => Guard Run
	//9 => Guard Walk
	
	//10 => Death A
	//11 => Death B
	//12 => Death C
	//13 => Death D
	//14 => Death E

	public bool isMainMenuUnit;

	void Awake () {
		// Main-menu units skip the parent soldier lookup, so soldier stays null and Update must
		// keep AnimatorActions from running for them.
		if (!isMainMenuUnit) {
			soldier = gameObject.GetComponentInParent<Ctrl_Soldier_NE> ();
		}
		animator = gameObject.GetComponent<Animator> ();
		// init_Action values outside the listed ones play nothing here, leaving the Animator in
		// whatever state it starts in.
		if (init_Action == 0) {
			animator.Play ("Infantry_Combat_Idle");
		}
		if (init_Action == 1) {
			animator.Play ("Infantry_Crouch_Idle");
		}
		if (init_Action == 8) {
			animator.Play ("Infantry_Guard_Run");
		}
		if (init_Action == 9) {
			animator.Play ("Infantry_Guard_Walk");
		}
		if (init_Action == 10) {
			animator.Play ("Infantry_Death_A");
		}
		if (init_Action == 11) {
			animator.Play ("Infantry_Death_B");
		}
		if (init_Action == 12) {
			animator.Play ("Infantry_Death_C");
		}
		if (init_Action == 13) {
			animator.Play ("Infantry_Death_D");
		}
		if (init_Action == 14) {
			animator.Play ("Infantry_Death_E");
		}
	}
	
	void AnimatorActions () {

		// Status values that match neither branch, such as 10 while alive or 3 after death, play
		// nothing on that frame.
		if (soldier.isLive) {
					
			if (soldier.soldierStatus == 0) {
				animator.Play ("Infantry_Combat_Idle");
			}
			
			if (soldier.soldierStatus == 1) {
				animator.Play ("Infantry_Combat_Run");
			}
			
			if (soldier.soldierStatus == 2) {
				animator.Play ("Infantry_Combat_Shoot");
			}
			
			if (soldier.soldierStatus == 3) {
				animator.Play ("Infantry_Combat_Shoot_Burst");
			}
			
			
			if (soldier.soldierStatus == 4) {
				animator.Play ("Infantry_Crouch_Idle");
			}
			
			if (soldier.soldierStatus == 5) {
				animator.Play ("Infantry_Crouch_Shoot");
			}
			
			if (soldier.soldierStatus == 6) {
				animator.Play ("Infantry_Crouch_Shoot_Burst");
			}
			
			
			if (soldier.soldierStatus == 7) {
				animator.Play ("Infantry_Guard_Idle");
			}
			
			if (soldier.soldierStatus == 8) {
				animator.Play ("Infantry_Guard_Run");
			}
			
			if (soldier.soldierStatus == 9) {
				animator.Play ("Infantry_Guard_Walk");
			}
				
		} else {
			
			if (soldier.soldierStatus == 10) {
				animator.Play ("Infantry_Death_A");
			}
			
			if (soldier.soldierStatus == 11) {
				animator.Play ("Infantry_Death_B");
			}
			
			if (soldier.soldierStatus == 12) {
				animator.Play ("Infantry_Death_C");
			}
			
			if (soldier.soldierStatus == 13) {
				animator.Play ("Infantry_Death_D");
			}
			
			if (soldier.soldierStatus == 14) {
				animator.Play ("Infantry_Death_E");
			}
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!isMainMenuUnit) {

			AnimatorActions ();

		}

	}
	
}
