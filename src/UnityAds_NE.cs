/*
 * Grants in-game rewards after an ad. Awake keeps the object across scene loads, initializes the
 * ads service with a game ID chosen by platform, and wires the result callback that ShowAds passes
 * to Advertisement.Show. Callers set ads_ flags and then call ShowAds. The callback sets time
 * scale back to 1 for every result and, on Finished or Skipped, applies and clears each flagged
 * reward on the ship found by scene name.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_NE : MonoBehaviour {

	public bool ads_FixingShip;
	public bool ads_ResupplyingHE;
	public bool ads_CallFighter;
	public bool ads_MultipleRocketLauncher;

	private string mstrAdsID = string.Empty;
	ShowOptions _ShowOpt = new ShowOptions();

	void Awake () {

		DontDestroyOnLoad (gameObject);

		if (Application.platform == RuntimePlatform.Android)
			mstrAdsID = "YOUR_ANDROID_GAME_ID";
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
			mstrAdsID = "YOUR_IOS_GAME_ID";
		else
			mstrAdsID = "YOUR_ANDROID_GAME_ID";

		// The second argument, false, turns test mode off.
		Advertisement.Initialize (mstrAdsID, false);

		_ShowOpt.resultCallback = new System.Action<ShowResult> (OnAdsShowResultCallBack);

	}

	void OnAdsShowResultCallBack (ShowResult result) {
		if ( result == ShowResult.Finished) {
			Time.timeScale = 1.0f;
			
			if (ads_FixingShip) {
				ads_FixingShip = false;
				// Repair sets hit points to 500 outright rather than adding to them.
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().hp_Ship = 500;
			}
			
			if (ads_ResupplyingHE) {
				ads_ResupplyingHE = false;
				// Each of the four stocks gains 100, and no upper limit is applied here.
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_MainGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_SideGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_FlakGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_AAGunBullet += 100;
			}
			
			if (ads_CallFighter) {
				ads_CallFighter = false;
				// The count is raised before Call_Fighter runs, so that call sees the extra
				// fighter.
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().count_CallFighter += 1;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().Call_Fighter ();
			}
			
			if (ads_MultipleRocketLauncher) {
				ads_MultipleRocketLauncher = false;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().Set_MultipleRocketLauncher ();
			}
		}
		
		// Skipped repeats the Finished branch, so a skipped ad still grants the flagged rewards.
		if (result == ShowResult.Skipped) {
			
			Time.timeScale = 1.0f;
			
			if (ads_FixingShip) {
				ads_FixingShip = false;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().hp_Ship = 500;
			}
			
			if (ads_ResupplyingHE) {
				ads_ResupplyingHE = false;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_MainGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_SideGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_FlakGunHE += 100;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().amount_AAGunBullet += 100;
			}
			
			if (ads_CallFighter) {
				ads_CallFighter = false;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().count_CallFighter += 1;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().Call_Fighter ();
			}
			
			if (ads_MultipleRocketLauncher) {
				ads_MultipleRocketLauncher = false;
				GameObject.Find ("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE> ().Set_MultipleRocketLauncher ();
			}
		}
		
		// A failed ad only restores time scale; the ads_ flags stay set and take effect after the
		// next finished or skipped showing.
		if (result == ShowResult.Failed) {
			Time.timeScale = 1.0f;
		}
	}

	public void ShowAds () {
		Advertisement.Show (null, _ShowOpt);
	}
}
