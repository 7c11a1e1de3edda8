/*
 * Each frame, turns its object toward the player ship, found by name at start. Objects that are
 * not battleships aim 800 units above the ship.
 */
using UnityEngine;

public class LookAtPlayerShip_NE : MonoBehaviour {

	public bool isBattleShip;

	Transform pos_PlayerShip;
	Transform m_transform;

	void Start ()
	{
		m_transform = transform;

		pos_PlayerShip = GameObject.Find("PlayerShip_NE").GetComponent<Transform>();
	}

	void Update ()
	{
		if (!isBattleShip)
		{
			m_transform.LookAt(pos_PlayerShip.position +new Vector3(0,800,0));
		}
		else
		{
			m_transform.LookAt(pos_PlayerShip.position);
		}
	}
}
