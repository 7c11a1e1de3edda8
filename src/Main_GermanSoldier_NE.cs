/*
 * Creeps its object forward each fixed step by 1.5*deltaTime units along its facing.
 */
using UnityEngine;

public class Main_GermanSoldier_NE : MonoBehaviour
{
	public int issLive = 0;
	public int signal_SoldierStatus = 0;

	void FixedUpdate ()
	{
		this.transform.position = Vector3.Lerp(this.transform.position, this.transform.TransformPoint(Vector3.forward*150), Time.deltaTime*1.0f*0.01f);
	}
}
