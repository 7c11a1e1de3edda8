/*
 * Keeps one holder of the current mission number alive across scene loads and stores that number
 * as JSON in playerInfo.dat under the persistent data path. The first instance survives and loads
 * the file; later copies destroy themselves.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
class MissionData {
	public int missionNumInfo;
}


public class MainDataManager_NE : MonoBehaviour {
	public static MainDataManager_NE mainDataManager = null;

	public int currentMissionNum = 1;


	void Awake() {
		if(mainDataManager == null) {
			DontDestroyOnLoad(gameObject);
			mainDataManager = this;
			Load();
		} else if(mainDataManager != this) {
			Destroy(gameObject);
		}
	}


	public void Save() {
		MissionData missionData = new MissionData();
		missionData.missionNumInfo = currentMissionNum;
		File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(missionData));
	}

	public void Load() {
		// A missing file or malformed JSON leaves currentMissionNum at its existing value, 1 by
		// default.
		if(File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
			MissionData missionData = null;
			try {
				missionData = JsonUtility.FromJson<MissionData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
			} catch(System.ArgumentException) {
				missionData = null;
			}

			if(missionData != null) {
				currentMissionNum = missionData.missionNumInfo;
			}
		}
	}





	void Update() {
		// A 0, such as one loaded from the file, becomes 1 and is saved.
		if(currentMissionNum == 0) {
			currentMissionNum = 1;
			Save();
		}

		if(Input.GetKeyDown(KeyCode.F12)) {
			currentMissionNum = 1;
			Save();
		}
	}
}
