/*
 * On load, plays the explosion clip at full volume through its AudioSource and destroys the object
 * after five seconds.
 */
using UnityEngine;

public class ShipExplosion_NE : MonoBehaviour {

	public AudioClip clip_Explosion;

	private AudioSource source_Explosion;

	void Awake () {
		source_Explosion      = gameObject.GetComponent<AudioSource>();
		source_Explosion.clip = clip_Explosion;
		source_Explosion.volume = 1.0f;
		source_Explosion.Play ();
		Destroy (gameObject, 5.0f);
	}
}
