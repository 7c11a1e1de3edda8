/*
 * Moves its object forward each fixed step by 1.5*moveVelocity*deltaTime units. When
 * signal_IsSpitfire is 1, it also adds a small random pitch change each step.
 */
using UnityEngine;

public class Main_Move_NE : MonoBehaviour {

	public float moveVelocity;
	public int signal_IsSpitfire = 0;

	void Start ()
	{
	}

	void FixedUpdate ()
	{
		transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward*150.0f), Time.deltaTime*moveVelocity*0.01f);

		if(signal_IsSpitfire == 1)
		{
			transform.Rotate(Time.deltaTime*Random.Range(-2.0f,2.0f), 0, 0);
		}
	}
}
