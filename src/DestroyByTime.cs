/*
 * Destroys its own object limitedTime seconds after it wakes.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
	public float limitedTime;


	void Awake ()
	{
		Destroy(gameObject, limitedTime);
	}
}
