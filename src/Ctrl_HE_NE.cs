/*
 * Flies a shell or rocket straight ahead at about 225 units/s. It explodes on a Ship trigger, at
 * sea level, or, for flak, after a random distance. Start sets it up by kind: player main and side
 * rounds aim at the player ship's target points with a random error and get pitch guidance. Flak
 * gets a random tilt and burst range, rockets get a position jitter, and enemy rounds aim near the
 * player ship on a lofted path. Once isExploded is set, Update spawns the explosion once and
 * destroys the object.
 */
using UnityEngine;

public class Ctrl_HE_NE : MonoBehaviour
{
//		Variables
	private Ctrl_PlayerShip_NE playerShip;
	public bool isEnemyHE;
	public bool isMainHE;
	public bool isSideHE;
	public bool isFlakHE;
	public bool isMultipleRocket;
	public GameObject explosion;
	public GameObject explosionOnShip;
	public AudioClip clip_GunFire;
	private AudioSource source_Explosion;
	private float velocity_HE = 1.5f;
	private bool isExploded;
	private bool COT_Exploded;
	private float range_Explosion = 1500;

	private Transform m_transform;
	private Transform pos_MainGunTarget;
	private Transform pos_SideGunTarget;
	private Vector3 pos_Target = new Vector3();
	private Vector3 pos_Origin = new Vector3(0, 0, 0);
	private Vector3 pos_ProbableError = new Vector3(0, 0, 0);
	private float timeDR;
	private float waitDR = 2.5f;
	public bool isDetectReady;

	private void Start()
	{
		playerShip = GameObject.Find("PlayerShip_NE").GetComponent<Ctrl_PlayerShip_NE>();
		m_transform = this.transform;
		pos_Origin = m_transform.position;

		source_Explosion = this.gameObject.GetComponent<AudioSource>();
		source_Explosion.clip = clip_GunFire;
		source_Explosion.Play();

		if (!isEnemyHE)
		{
			if (isMainHE)
			{
				pos_MainGunTarget = playerShip.point_MainTarget;
				// The error is up to ±10 units on x and z for main rounds, and ±30 for side
				// rounds.
				pos_ProbableError += new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f));
				pos_Target = pos_MainGunTarget.position + pos_ProbableError;
				source_Explosion.volume = 1f;
				Invoke("InitCollider_MainHE", 2f);
			}

			if (isSideHE)
			{
				pos_SideGunTarget = playerShip.point_SideTarget;
				pos_ProbableError += new Vector3(Random.Range(-30f, 30f), 0, Random.Range(-30f, 30f));
				pos_Target = pos_SideGunTarget.position + pos_ProbableError;
				source_Explosion.volume = 0.8f;
				Invoke("InitCollider_SideHE", 2f);
			}

			if (isFlakHE)
			{
				m_transform.localEulerAngles += new Vector3 (Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
				// Flak bursts 500–900 units from where it was fired; otherwise range_Explosion
				// stays at 1500.
				range_Explosion = Random.Range(500f, 900f);
				source_Explosion.volume = 0.6f;
				Invoke("InitCollider_FlakHE", 2f);
			}

			if (isMultipleRocket)
			{
				m_transform.position += new Vector3 (Random.Range(-2.5f, 2.5f), Random.Range(-2.5f, 2.5f), 0);
			}

		}
		else
		{
			// Enemy rounds aim within ±80 units of the player ship on x and z and start pointed
			// 1000 units above that spot. Their trigger centre is raised 150 units until
			// InitCollider_EnemyHE resets it after 2 s.
			pos_Target = playerShip.GetComponent<Transform>().position + new Vector3(Random.Range(-80f, 80f), 0, Random.Range(-80f, 80f));
			source_Explosion.volume = 0.5f;
			transform.LookAt(pos_Target + new Vector3(0, 1000, 0));
			this.gameObject.GetComponent<SphereCollider>().center += new Vector3(0, 150, 0);
			Invoke("InitCollider_EnemyHE", 2f);
		}
	}
//		End Function Start()


	private void InitCollider_MainHE()
	{
		if (!isEnemyHE)
			this.gameObject.GetComponent<SphereCollider>().radius = 30;
		else
			this.gameObject.GetComponent<SphereCollider>().radius = 1;
	}


	private void InitCollider_SideHE()
	{
		if (!isEnemyHE)
			this.gameObject.GetComponent<SphereCollider>().radius = 20;
		else
			this.gameObject.GetComponent<SphereCollider>().radius = 1;
	}


	private void InitCollider_FlakHE()
	{
		if (!isEnemyHE)
			this.gameObject.GetComponent<SphereCollider>().radius = 35;
		else
			this.gameObject.GetComponent<SphereCollider>().radius = 1;
	}


	private void InitCollider_EnemyHE()
	{
		this.gameObject.GetComponent<SphereCollider>().radius = 2;
		this.gameObject.GetComponent<SphereCollider>().center = new Vector3(0, 0, 0);
	}
//		End Function InitCollider_EnemyHE()


	private void GuideToTarget()
	{
		// Guidance acts only beyond 200 units from the launch point and while more than 150 units
		// from the target. It pitches at 15 degrees/s toward whichever point, 10 units along local
		// up or local down, lies closer to the target.
		if (Vector3.Distance(m_transform.position, pos_Origin) > 200f && Vector3.Distance(m_transform.position, pos_Target) > 150f)
		{
			if(Vector3.Distance(pos_Target, m_transform.TransformPoint(Vector3.up * 10)) > Vector3.Distance(pos_Target, m_transform.TransformPoint(Vector3.up * -10)))
			{
				m_transform.Rotate(Time.deltaTime * 15, 0, 0);
			}

			if(Vector3.Distance(pos_Target, m_transform.TransformPoint(Vector3.up * 10)) < Vector3.Distance(pos_Target, m_transform.TransformPoint(Vector3.up * -10)))
			{
				m_transform.Rotate(Time.deltaTime * -15, 0, 0);
			}
		}
	}
//		End Function GuideToTarget()


	private void DetectSea()
	{
		// Sea detection arms after waitDR (2.5 s); after that, y at or below 0 sets isExploded.
		if (!isDetectReady)
		{
			timeDR += Time.deltaTime;
			if (timeDR > waitDR)
			{
				timeDR = 0;
				isDetectReady = true;
			}
		}
		else
		{
			if(m_transform.position.y <= 0)
			{
				if(!isExploded)
					isExploded = true;
			}
		}
	}
//		End Function DetectSea()


	private void Range_Explosion()
	{
		if (Vector3.Distance(m_transform.position, pos_Origin) > range_Explosion)
		{
			if(!isExploded)
				isExploded = true;
		}
	}
//		End Function Range_Explosion()


	private void Exploded()
	{
		// COT_Exploded keeps the explosion to one spawn while Update keeps calling this; rockets
		// linger 4.5 s instead of 0.5 s.
		if (!COT_Exploded)
		{
			Instantiate(explosion, m_transform.position, Quaternion.Euler(Vector3.forward));
			COT_Exploded = true;
			if (!isMultipleRocket)
				Destroy(gameObject, 0.5f);
			else
				Destroy(gameObject, 4.5f);
		}
	}
//		End Function Exploded()


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Ship"))
		{
			if (!isExploded)
			{
				isExploded = true;
				// A ship hit spawns explosionOnShip here, and the next Update also spawns the
				// regular explosion through Exploded.
				Instantiate(explosionOnShip, m_transform.position, other.gameObject.transform.rotation);
			}
		}
	}
//		End Function OnTriggerEnter(Collider other)

	private void Update()
	{
		if (!isExploded)
		{
			DetectSea();
			if ((isMainHE) || (isSideHE))
				GuideToTarget();
			if(isFlakHE)
				Range_Explosion();

			m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 150), Time.deltaTime * velocity_HE);
			
			// This check explodes the round below sea level at any time, regardless of DetectSea's
			// arming delay.
			if (m_transform.position.y < 0)
				isExploded = true;
		}
		else
		{
			Exploded();
		}
	}
//		End Function Update()
}
