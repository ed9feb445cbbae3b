/*
 * Keeps a chase camera behind a car that it finds by the "CAM" tag, and takes the steering
 * collider from an object tagged "Angle". Each physics step it eases its yaw toward the car's yaw
 * and its height toward the car's height plus `height`, places itself `distance` behind, looks at
 * the car, and rolls with the steering.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera1 : MonoBehaviour
{
	public Transform car;

	public float distance = 6.4f;

	public float height = 1.4f;

	public float rotationDamping = 3f;

	public float heightDamping = 2f;

	public float zoomRacio = 0.5f;

	public WheelCollider FL;

	/// <summary>
	/// Holds the car's yaw from the previous step, so the camera always chases a yaw that is one
	/// step old.
	/// </summary>
	private Vector3 rotationVector;

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (GameObject.FindGameObjectWithTag("CAM") != null && car == null)
		{
			car = GameObject.FindGameObjectWithTag("CAM").transform;
			FL = (WheelCollider)GameObject.FindGameObjectWithTag("Angle").collider;
		}
		if (car != null)
		{
			float wantedYaw = rotationVector.y;
			float wantedHeight = car.position.y + height;
			float currentYaw = base.transform.eulerAngles.y;
			float currentHeight = base.transform.position.y;
			currentYaw = Mathf.LerpAngle(currentYaw, wantedYaw, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			Quaternion quaternion = Quaternion.Euler(0f, currentYaw, 0f);
			base.transform.position = car.position;
			base.transform.position -= quaternion * Vector3.forward * distance;
			Vector3 position = base.transform.position;
			position.y = currentHeight;
			base.transform.position = position;
			base.transform.LookAt(car);
			rotationVector.y = car.eulerAngles.y;
			// The target roll is four times the negated steer angle, and the roll moves 10% toward
			// it each step; for example, a 10° steer aims the roll at -40°.
			float roll = Mathf.Lerp(base.transform.eulerAngles.z, (0f - FL.steerAngle) * 4f, 0.1f);
			Vector3 eulerAngles = base.transform.eulerAngles;
			eulerAngles.z = roll;
			base.transform.eulerAngles = eulerAngles;
		}
	}

	public virtual void Main()
	{
	}
}
