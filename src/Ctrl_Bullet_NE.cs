/*
 * Fires a bullet that plays its clip, gets a random aim spread, flies straight along its forward
 * axis and destroys itself on a timer. Player and enemy bullets differ in spread, speed, volume
 * and lifetime.
 */
using UnityEngine;

public class Ctrl_Bullet_NE : MonoBehaviour
{
//		Variables
	public bool isEnemy;
	private Transform m_transform;
	public AudioClip clip_Bullet;
	private AudioSource source_Bullet;
	private float velocity;
	private float angleXRnd;
	private float angleYRnd;

	private void Start()
	{
		m_transform = this.transform;
		source_Bullet = this.gameObject.GetComponent<AudioSource>();
		source_Bullet.clip = clip_Bullet;
		source_Bullet.loop = false;

		if (!isEnemy)
		{
			source_Bullet.volume = 1f;
			angleXRnd = Random.Range(-0.55f, 0.05f);
			angleYRnd = Random.Range(-0.55f, 0.55f);
			velocity = 2f;
			Destroy(gameObject, 3.5f);
		}
		else
		{
			// Random.Range(0,51) returns 0 to 50, so about one enemy bullet in 51 is silent.
			if (Random.Range(0,51) == 0)
				source_Bullet.volume = 0f;
			angleXRnd = Random.Range(-2f, 2f);
			angleYRnd = Random.Range(-2f, 2f);
			velocity = 1.5f;
			Destroy(gameObject, 20f);
		}

		source_Bullet.Play();
		m_transform.localEulerAngles += new Vector3(angleXRnd, angleYRnd, 0);
	}

	private void Update()
	{
		// Speed is 150 × velocity units/s: 300 for player bullets and 225 for enemy ones.
		m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocity);
	}
}
