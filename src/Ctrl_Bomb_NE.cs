/*
 * Drives a dropped bomb: it plays its drop sound, glides forward and down while above sea level,
 * and spawns a water explosion when it drops below y = 0 or its trigger meets a Ship-tagged
 * collider. It then removes itself 0.2 s later.
 */
using UnityEngine;

public class Ctrl_Bomb_NE : MonoBehaviour
{
//		Variables
	private bool isExploded = false;
	public GameObject waterExplosion;

	public AudioClip clip_BombDrop;
	private AudioSource source_BombDrop;

	private Transform m_transform;
	private bool COT_Explosion = false;

	private void Start()
	{
		m_transform = this.transform;
		source_BombDrop = this.gameObject.GetComponent<AudioSource>();
		source_BombDrop.clip = clip_BombDrop;
		source_BombDrop.loop = false;
		source_BombDrop.volume = 0.5f;
		source_BombDrop.Play();
		// The sphere collider's radius is set to 0.5 only after 3 s, so the trigger's reach
		// changes from that point on.
		Invoke("ColliderReady", 3f);
	}
//		End Function Start()


	private void ColliderReady()
	{
		this.gameObject.GetComponent<SphereCollider>().radius = 0.5f;
	}


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Ship"))
		{
			if (!COT_Explosion)
			{
				Instantiate(waterExplosion, m_transform.position, m_transform.rotation);
				isExploded = true;
				COT_Explosion = true;
			}
		}
	}
//		End Function OnTriggerEnter(Collider other)


	private void Update()
	{
		if (!isExploded)
		{
			if (m_transform.position.y > 0)
			{
				// Each Lerp moves a fixed fraction of a local offset, so speed is offset times
				// rate: 150 × 0.2 = 30 units/s forward and 50 × 0.7 = 35 units/s down.
				m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * 0.2f);
				m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.up * -50), Time.deltaTime * 0.7f);
			}
			else if (m_transform.position.y < 0)
			{
				Instantiate(waterExplosion, m_transform.position, m_transform.rotation);
				isExploded = true;
				COT_Explosion = true;
			}
		}
		else
		{
			Destroy(gameObject, 0.2f);
		}
	}
//		End Function Update()
}
