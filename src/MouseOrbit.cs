/*
 * Orbits a camera around the object tagged "CAM". LateUpdate changes the distance with the scroll
 * wheel within `sMinDistance`–`sMaxDistance` and turns yaw and pitch with the mouse. Pitch is kept
 * within `yMinLimit`–`yMaxLimit`. Start takes the first yaw and pitch from the camera's current
 * rotation and freezes rotation on any attached rigidbody.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseOrbit : MonoBehaviour
{
	public Transform target;

	public float distance = 6f;

	public float xSpeed = 250f;

	public float ySpeed = 120f;

	public int sSpeed = 1;

	public int sMinDistance = 2;

	public int sMaxDistance = 20;

	public int yMinLimit = -20;

	public int yMaxLimit = 80;

	private float x;

	private float y;

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("CAM").transform;
		Vector3 eulerAngles = base.transform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		if ((bool)base.rigidbody)
		{
			base.rigidbody.freezeRotation = true;
		}
	}

	public virtual void LateUpdate()
	{
		// Each scroll unit changes the distance by 2*sSpeed; scrolling up moves the camera closer.
		distance -= Input.GetAxis("Mouse ScrollWheel") * (float)sSpeed * 2f;
		if (!(distance >= (float)sMinDistance))
		{
			distance = sMinDistance;
		}
		if (!(distance <= (float)sMaxDistance))
		{
			distance = sMaxDistance;
		}
		Quaternion quaternion = Quaternion.Euler(y, x, 0f);
		Vector3 vector = quaternion * new Vector3(0f, 0f, 0f - distance) + target.position;
		base.transform.rotation = quaternion;
		base.transform.position = vector;
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		base.transform.rotation = quaternion;
		base.transform.position = vector;
	}

	/// <summary>
	/// Wraps the angle by a single turn before clamping; -370 becomes -10 and stays -10 within the
	/// default -20..80 range, while 400 becomes 40.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (!(angle >= -360f))
		{
			angle += 360f;
		}
		if (!(angle <= 360f))
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public virtual void Main()
	{
	}
}
