/*
 * Moves aim markers for the main, side, flak and AA guns, and the isMainTI, isSideTI, isFlakTI and
 * isAATI flags choose which ones. Turning rotates this indicator about its vertical axis. Moving
 * forward or backward slides the main and side markers along their own forward axis by lerping
 * toward a point ahead or behind, and tilts the flak and AA markers about their X axis. Each
 * frame, the public turn and move flags, and the arrow keys as well, call the matching methods, so
 * several can apply at once.
 */
using UnityEngine;

public class MainTargetIndicator_NE : MonoBehaviour
{
	public bool isMainTI = false;
	public bool isSideTI = false;
	public bool isFlakTI = false;
	public bool isAATI = false;

	public Transform point_MainTarget;
	public Transform point_SideTarget;
	public Transform point_FlakTarget;
	public Transform point_AATarget;

	Transform m_transform;


	public bool turnLeft = false;
	public bool turnRight = false;
	public bool turnLeftFast = false;
	public bool turnRightFast = false;
	public bool moveForward = false;
	public bool moveBackward = false;
	public bool moveForwardFast = false;
	public bool moveBackwardFast = false;


	void Start ()
	{
		m_transform = transform;
	}


	/// <summary>
	/// Turn steps apply once per call and are not scaled by frame time, so at 60 frames per second
	/// 0.05 degrees per frame gives 3 degrees per second.
	/// </summary>
	public void TurnLeft()
	{
		m_transform.Rotate(0, -0.05f, 0);
	}

	public void TurnRight()
	{
		m_transform.Rotate(0, 0.05f, 0);
	}


	public void TurnLeftFast()
	{
		m_transform.Rotate(0, -1.00f, 0);
	}

	public void TurnRightFast()
	{
		m_transform.Rotate(0, 1.00f, 0);
	}


	public void MoveForward()
	{
		if (isMainTI)
		{
			// Lerping toward a point 50 units ahead at deltaTime*7 moves the marker about
			// 350*deltaTime per frame, which is roughly 5.8 units at 60 frames per second.
			point_MainTarget.position = Vector3.Lerp(point_MainTarget.position, point_MainTarget.TransformPoint(Vector3.forward*50.0f), Time.deltaTime*7.0f);
		}
		
		if (isSideTI)
		{
			point_SideTarget.position = Vector3.Lerp(point_SideTarget.position, point_SideTarget.TransformPoint(Vector3.forward*50.0f), Time.deltaTime*7.0f);
		}
		
		if (isFlakTI)
		{
			point_FlakTarget.Rotate(Time.deltaTime*-5, 0, 0);
		}
		
		if (isAATI)
		{
			point_AATarget.Rotate(Time.deltaTime*-5, 0, 0);
		}
		
	}

	public void MoveBackward()
	{
		if (isMainTI)
		{
			// Backward slides stop once the marker is within 804 units of the indicator. The fast
			// variant uses larger limits: 1004 for the main marker and 704 for the side marker.
			if (Vector3.Distance(point_MainTarget.position, m_transform.position) > 804)
			{
				point_MainTarget.position = Vector3.Lerp(point_MainTarget.position, point_MainTarget.TransformPoint(Vector3.forward*-50.0f), Time.deltaTime*7.0f);
			}
		}
		
		if (isSideTI)
		{
			if (Vector3.Distance(point_SideTarget.position, m_transform.position) > 204)
			{
				point_SideTarget.position = Vector3.Lerp(point_SideTarget.position, point_SideTarget.TransformPoint(Vector3.forward*-50.0f), Time.deltaTime*7.0f);
			}
		}
		
		if (isFlakTI)
		{
			point_FlakTarget.Rotate(Time.deltaTime*5, 0, 0);
		}
		
		if (isAATI)
		{
			point_AATarget.Rotate(Time.deltaTime*5, 0, 0);
		}
		
	}


	public void MoveForwardFast()
	{
		if (isMainTI)
		{
			point_MainTarget.position = Vector3.Lerp(point_MainTarget.position, point_MainTarget.TransformPoint(Vector3.forward*150.0f), Time.deltaTime*75.0f);
		}
		
		if (isSideTI)
		{
			point_SideTarget.position = Vector3.Lerp(point_SideTarget.position, point_SideTarget.TransformPoint(Vector3.forward*150.0f), Time.deltaTime*75.0f);
		}
		
		if (isFlakTI)
		{
			point_FlakTarget.Rotate(Time.deltaTime*-20, 0, 0);
		}
		
		if (isAATI)
		{
			point_AATarget.Rotate(Time.deltaTime*-20, 0, 0);
		}
		
	}

	public void MoveBackwardFast()
	{
		if (isMainTI)
		{
			if (Vector3.Distance(point_MainTarget.position, m_transform.position) > 1004)
			{
				point_MainTarget.position = Vector3.Lerp(point_MainTarget.position, point_MainTarget.TransformPoint(Vector3.forward*-150.0f), Time.deltaTime*75.0f);
			}
		}
		
		if (isSideTI)
		{
			if (Vector3.Distance(point_SideTarget.position, m_transform.position) > 704)
			{
				point_SideTarget.position = Vector3.Lerp(point_SideTarget.position, point_SideTarget.TransformPoint(Vector3.forward*-150.0f), Time.deltaTime*75.0f);
			}
		}
		
		if (isFlakTI)
		{
			// Only the fast backward tilt of the flak and AA markers has a distance limit.
			if (Vector3.Distance(point_FlakTarget.position, m_transform.position) > 100)
			{
				point_FlakTarget.Rotate(Time.deltaTime*20, 0, 0);
			}
		}
		
		if (isAATI)
		{
			if (Vector3.Distance(point_AATarget.position, m_transform.position) > 100)
			{
				point_AATarget.Rotate(Time.deltaTime*20, 0, 0);
			}
		}
		
	}
		

	void PositionController()
	{
		if (turnLeft)
		{
			TurnLeft();
		}
		if (turnRight)
		{
			TurnRight();
		}
		if (turnLeftFast)
		{
			TurnLeftFast();
		}
		if (turnRightFast)
		{
			TurnRightFast();
		}

		if (moveForward)
		{
			MoveForward();
		}
		if (moveBackward)
		{
			MoveBackward();
		}
		if (moveForwardFast)
		{
			MoveForwardFast();
		}
		if (moveBackwardFast)
		{
			MoveBackwardFast();
		}
		
	}

	void Update ()
	{
		// The arrow keys act on top of the flags, so a held key and a set flag can both apply in
		// the same frame.
		PositionController();


		// Test

		if (Input.GetKey(KeyCode.LeftArrow))
		{
			TurnLeft();
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			TurnRight();
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			MoveForward();
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			MoveBackward();
		}
		
	}
}
