/*
 * Each frame, turns its object to face the assigned target.
 */
using UnityEngine;

public class LookAt_NE : MonoBehaviour {

	public Transform target;

	Transform m_transform;

	void Start ()
	{
		m_transform = transform;
	}

	void Update ()
	{
		m_transform.LookAt(target);
	}
}
