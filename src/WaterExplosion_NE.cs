/*
 * Plays a water explosion. On load it starts the clip at full volume, schedules its own
 * destruction after three seconds and places font at point_Init. FixedUpdate eases font toward
 * point_Effect until it is within 0.01, then sinks it toward a point 150 local units below this
 * object.
 */
using UnityEngine;

public class WaterExplosion_NE : MonoBehaviour {

	public Transform font; 
	public Transform point_Init;
	public Transform point_Effect;
	public AudioClip clip_Explosion;

	private AudioSource source_Explosion;
	private Transform m_transform;
	private int signal_DiveToDeepWater;

	// Use this for initialization
	void Awake () {
		m_transform = transform;
		source_Explosion      = gameObject.GetComponent<AudioSource>();
		source_Explosion.clip = clip_Explosion;
		source_Explosion.volume = 1.0f;
		source_Explosion.Play ();
		Destroy (gameObject, 3.0f);
		font.position = point_Init.position;
	}

	void FixedUpdate () {
		if (signal_DiveToDeepWater == 0) {
			// Inside FixedUpdate, deltaTime is the fixed step, e.g. 0.02, so each step covers 0.06
			// percent of the gap.
			font.position = Vector3.Lerp (font.position, point_Effect.position, Time.deltaTime * 0.03f);
			if (Vector3.Distance (font.position, point_Effect.position) < 0.01f) {
				signal_DiveToDeepWater = 1;
			}
		} else {
			font.position = Vector3.Lerp (font.position, m_transform.TransformPoint(Vector3.up * -150.0f), Time.deltaTime * 0.15f);
		}
	}
}
