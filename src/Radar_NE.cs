using UnityEngine;

public class Radar_NE : MonoBehaviour {
	
	private Transform m_transform;
	private int randDirection;
	
	// Use this for initialization
	void Start () {
		m_transform = transform;
		// The integer Range excludes 2, so each radar turns either way with even odds at 50
		// degrees per second.
		if (Random.Range (0, 2) == 0) {
			randDirection = 1;
		} else {
			randDirection = -1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		m_transform.Rotate (0.0f, Time.deltaTime * randDirection * 50.0f, 0.0f);
		
	}
	
}
