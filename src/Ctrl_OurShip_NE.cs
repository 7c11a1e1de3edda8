/*
 * Moves a friendly ship straight along its local forward axis at about 10 × 3 = 30 units/s while
 * isLive is set.
 */
using UnityEngine;

public class Ctrl_OurShip_NE : MonoBehaviour
{
//		Variables
	public bool isLive = false;

	private Transform m_transform;

	private void Start()
	{
		m_transform = this.transform;
	}

	private void Update()
	{
		if (isLive)
		{
			m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10), Time.deltaTime * 3f);
		}
	}
}
