/*
 * Alternates a turret between turning at 3 degrees per second for about 5 seconds and resting for
 * about 8 seconds.
 */
using UnityEngine;

public class MainTankTurret : MonoBehaviour
{
	float timeRotateOn;
	float timeRotateOff;
	int signal_RotateOn;
	float waitRotateOn = 5.0f;
	float waitRotateOff = 8.0f;
	float randLR = 1.0f;


	void Update ()
	{
		if (signal_RotateOn == 0)
		{

			timeRotateOn = timeRotateOn + Time.deltaTime;

			if (timeRotateOn > waitRotateOn)
			{
				signal_RotateOn = 1;
				timeRotateOn = 0.0f;
			}

			transform.Rotate(0, Time.deltaTime*3*randLR, 0);

		}
		else
		{
			timeRotateOff = timeRotateOff + Time.deltaTime;

			if (timeRotateOff > waitRotateOff)
			{
				signal_RotateOn = 0;
				timeRotateOff = 0.0f;

				// Range(0,5) yields 0 to 4, so only 3 or 4, two chances in five, pick the positive
				// turn direction.
				if (Random.Range(0,5) > 2)
				{
					randLR = 1.0f;
				}
				else
				{
					randLR = -1.0f;
				}
			}
		}

	}
}
