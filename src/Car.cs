/*
 * Drives a four-wheeled car and gets its input from keys, phone tilt and three on-screen touch
 * buttons. `Start` looks up the wheel colliders, wheel meshes and buttons through fixed child
 * paths and object names. `Update` only turns touches into the `GasBool`, `BrakeBool` and
 * `HandBrakeBool` flags. `FixedUpdate` reads those flags and the keys to set the camber, derive
 * the RPM and gear, and compute engine power. It then sets steering and motor or brake torque on
 * each wheel, spins and places the wheel meshes, and retunes the friction curves. Each collider
 * needs a `Wheel` component, because its `ForwardSlipValue` feeds the power and grip formulas.
 */
using System;
using UnityEngine;

[Serializable]
public class Car : MonoBehaviour
{
	public GUITexture Gas;

	public GUITexture Brake;

	public GUITexture HandBrake;

	public float EnginePower;

	public int EngineTorque = 200;

	public float MaxRPM = 9000f;

	public float CurrentRPM;

	public AnimationCurve EngineCurve = new AnimationCurve();

	public int SteerLock = 45;

	public int BrakeTorque = 500;

	public int Speed;

	public float TC = 1f;

	public float SteerSpeed = 0.1f;

	public float FWDratio;

	public float RWDratio;

	public bool R;

	public float DiffDeceleration = 0.5f;

	public float BrakeRatio = 0.5f;

	public float Angle;

	public int[] Gears;

	public int Gear = 1;

	public WheelCollider FL;

	public WheelCollider FR;

	public WheelCollider RL;

	public WheelCollider RR;

	public Transform FLCamber;

	public Transform FRCamber;

	public Transform RLCamber;

	public Transform RRCamber;

	public Transform FLTrans;

	public Transform FRTrans;

	public Transform RLTrans;

	public Transform RRTrans;

	public bool GasBool;

	public bool BrakeBool;

	public bool HandBrakeBool;

	public float FrontCamber;

	public float RearCamber;

	public virtual void Start()
	{
		// Lowers the centre of mass to -0.1 on the local Y axis to make the car harder to roll
		// over.
		float centerOfMassY = -0.1f;
		Vector3 centerOfMass = base.rigidbody.centerOfMass;
		centerOfMass.y = centerOfMassY;
		base.rigidbody.centerOfMass = centerOfMass;
		// Children must exist as "FL", "FL/FL" (collider) and "FL/FLWheel" (mesh), and the same
		// for FR, RL and RR; if one is missing, Find returns null and Start throws.
		FLTrans = base.transform.Find("FL/FLWheel").transform;
		FRTrans = base.transform.Find("FR/FRWheel").transform;
		RLTrans = base.transform.Find("RL/RLWheel").transform;
		RRTrans = base.transform.Find("RR/RRWheel").transform;
		FLCamber = base.transform.Find("FL").transform;
		FRCamber = base.transform.Find("FR").transform;
		RLCamber = base.transform.Find("RL").transform;
		RRCamber = base.transform.Find("RR").transform;
		FL = base.transform.Find("FL/FL").GetComponent<WheelCollider>();
		FR = base.transform.Find("FR/FR").GetComponent<WheelCollider>();
		RL = base.transform.Find("RL/RL").GetComponent<WheelCollider>();
		RR = base.transform.Find("RR/RR").GetComponent<WheelCollider>();
		Gas = GameObject.Find("Gas").guiTexture;
		Brake = GameObject.Find("Brake").guiTexture;
		HandBrake = GameObject.Find("HandBrake").guiTexture;
		// Anchors the gas button 100 px and the brake button 230 px from the right edge of the
		// screen, so their placement follows the screen width.
		int gasX = Screen.width - 100;
		Rect pixelInset = Gas.pixelInset;
		pixelInset.x = gasX;
		Gas.pixelInset = pixelInset;
		int brakeX = Screen.width - 230;
		Rect pixelInset2 = Brake.pixelInset;
		pixelInset2.x = brakeX;
		Brake.pixelInset = pixelInset2;
		float brakeY = 5.6f;
		Rect pixelInset3 = Brake.pixelInset;
		pixelInset3.y = brakeY;
		Brake.pixelInset = pixelInset3;
		int handBrakeX = -73;
		Rect pixelInset4 = HandBrake.pixelInset;
		pixelInset4.x = handBrakeX;
		HandBrake.pixelInset = pixelInset4;
	}

	public virtual void FixedUpdate()
	{
		// Repeats the button lookup and layout from Start while Gas is still unset.
		if (Gas == null)
		{
			Gas = GameObject.Find("Gas").guiTexture;
			Brake = GameObject.Find("Brake").guiTexture;
			HandBrake = GameObject.Find("HandBrake").guiTexture;
			int gasX = Screen.width - 100;
			Rect pixelInset = Gas.pixelInset;
			pixelInset.x = gasX;
			Gas.pixelInset = pixelInset;
			int brakeX = Screen.width - 230;
			Rect pixelInset2 = Brake.pixelInset;
			pixelInset2.x = brakeX;
			Brake.pixelInset = pixelInset2;
			float brakeY = 5.6f;
			Rect pixelInset3 = Brake.pixelInset;
			pixelInset3.y = brakeY;
			Brake.pixelInset = pixelInset3;
			int handBrakeX = -73;
			Rect pixelInset4 = HandBrake.pixelInset;
			pixelInset4.x = handBrakeX;
			HandBrake.pixelInset = pixelInset4;
		}
		// Camber is mirrored: the left wheels get +camber and the right wheels get −camber about
		// local Z.
		float z = FrontCamber;
		Vector3 localEulerAngles = FLCamber.localEulerAngles;
		localEulerAngles.z = z;
		FLCamber.localEulerAngles = localEulerAngles;
		float z2 = 0f - FrontCamber;
		Vector3 localEulerAngles2 = FRCamber.localEulerAngles;
		localEulerAngles2.z = z2;
		FRCamber.localEulerAngles = localEulerAngles2;
		float z3 = RearCamber;
		Vector3 localEulerAngles3 = RLCamber.localEulerAngles;
		localEulerAngles3.z = z3;
		RLCamber.localEulerAngles = localEulerAngles3;
		float z4 = 0f - RearCamber;
		Vector3 localEulerAngles4 = RRCamber.localEulerAngles;
		localEulerAngles4.z = z4;
		RRCamber.localEulerAngles = localEulerAngles4;
		// Speed is the velocity magnitude times 4, truncated; 10 m/s shows as 40.
		Speed = (int)(base.rigidbody.velocity.magnitude * 4f);
		if (!(CurrentRPM >= 900f))
		{
			CurrentRPM = 900f;
		}
		// RPM is the average rear-wheel rpm over the gear ratio, divided by 4, times MaxRPM; rear
		// wheels at 20 rpm in a ratio-10 gear give 20/10/4*9000 = 4500. Abs keeps the value
		// positive when the car reverses.
		CurrentRPM = Mathf.Abs((RL.rpm + RR.rpm) / 2f / (float)Gears[Gear] / 4f * MaxRPM);
		// Moves at most one gear per step: up above MaxRPM-500 (8500 by default), down below
		// MaxRPM/2 (4500). Gear stays between 1 and Gears.Length-1, so Gears needs at least two
		// entries.
		if (!(CurrentRPM <= MaxRPM - 500f) && Gear < Gears.Length - 1)
		{
			Gear++;
		}
		if (!(CurrentRPM >= MaxRPM / 2f) && Gear > 1)
		{
			Gear--;
		}
		base.audio.pitch = Mathf.Lerp(base.audio.pitch, CurrentRPM / MaxRPM, 0.1f);
		// Example: a curve value of 1, torque 200 and ratio 10 give 200*1.7/(0.8+10/30) ≈ 300.
		EnginePower = EngineCurve.Evaluate(CurrentRPM / MaxRPM) * ((float)EngineTorque * 1.7f) / (0.8f + (float)Gears[Gear] / 30f);
		// Divides power by a slip-weighted drive factor: each wheel adds 1.2 plus TC/2 times its
		// slip, and each axle's pair is summed, divided by 4 and weighted by its drive ratio. With
		// TC 0 the factor is 0.6*(FWDratio+RWDratio). At least one ratio must be non-zero.
		EnginePower /= FWDratio * (1.2f + TC / 2f * ((Wheel)FL.GetComponent(typeof(Wheel))).ForwardSlipValue + (1.2f + TC / 2f * ((Wheel)FR.GetComponent(typeof(Wheel))).ForwardSlipValue)) / 4f + RWDratio * (1.2f + TC / 2f * ((Wheel)RL.GetComponent(typeof(Wheel))).ForwardSlipValue + (1.2f + TC / 2f * ((Wheel)RR.GetComponent(typeof(Wheel))).ForwardSlipValue)) / 4f;
		// Tilt is amplified threefold and smoothed by SteerSpeed, then clamped to ±SteerLock; with
		// SteerLock 45, a tilt of 0.5 aims at 67.5° and is held at 45°.
		Angle = Mathf.Lerp(Angle, Input.acceleration.x * (float)SteerLock * 3f, SteerSpeed);
		if (!(Mathf.Abs(Angle) < SteerLock))
		{
			if (!(Angle <= 0f))
			{
				Angle = SteerLock;
			}
			if (!(Angle >= 0f))
			{
				Angle = -SteerLock;
			}
		}
		FL.steerAngle = Angle;
		FR.steerAngle = Angle;
		// At or above MaxRPM, drive torque is cut and only the light DiffDeceleration drag stays
		// on.
		if (!(CurrentRPM >= MaxRPM))
		{
			if (Input.GetKey(KeyCode.W) || GasBool)
			{
				// Pressing gas clears reverse mode; negative motor torque drives the car forward
				// here.
				R = false;
				FL.motorTorque = (0f - EnginePower) * FWDratio;
				FR.motorTorque = (0f - EnginePower) * FWDratio;
				RL.motorTorque = (0f - EnginePower) * RWDratio;
				RR.motorTorque = (0f - EnginePower) * RWDratio;
			}
			else if (!Input.GetKey(KeyCode.S) || !BrakeBool)
			{
				FL.motorTorque = 0f;
				FR.motorTorque = 0f;
				RL.motorTorque = 0f;
				RR.motorTorque = 0f;
				FL.brakeTorque = 0f + DiffDeceleration * FWDratio;
				FR.brakeTorque = 0f + DiffDeceleration * FWDratio;
				RL.brakeTorque = 0f + DiffDeceleration * RWDratio;
				RR.brakeTorque = 0f + DiffDeceleration * RWDratio;
			}
		}
		else
		{
			FL.motorTorque = 0f;
			FR.motorTorque = 0f;
			RL.motorTorque = 0f;
			RR.motorTorque = 0f;
			FL.brakeTorque = 0f + DiffDeceleration * FWDratio;
			FR.brakeTorque = 0f + DiffDeceleration * FWDratio;
			RL.brakeTorque = 0f + DiffDeceleration * RWDratio;
			RR.brakeTorque = 0f + DiffDeceleration * RWDratio;
		}
		if (Input.GetKey(KeyCode.S) || BrakeBool)
		{
			// Braking below 0.5 m/s switches to reverse mode, and then the same input applies
			// positive 150 torque to back up until gas is pressed again.
			if (!(base.rigidbody.velocity.magnitude >= 0.5f))
			{
				R = true;
			}
			if (!R)
			{
				// Example: BrakeTorque 500, a ratio of 1, BrakeRatio 0.5 and TC 0 give 500*0.5*1.5
				// = 375; TC 0.8 lowers it to 175.
				FL.brakeTorque = (float)BrakeTorque * FWDratio * (1f - BrakeRatio) * (0.5f + (1f - TC));
				FR.brakeTorque = (float)BrakeTorque * FWDratio * (1f - BrakeRatio) * (0.5f + (1f - TC));
				RL.brakeTorque = (float)BrakeTorque * RWDratio * (1f - BrakeRatio) * (0.5f + (1f - TC));
				RR.brakeTorque = (float)BrakeTorque * RWDratio * (1f - BrakeRatio) * (0.5f + (1f - TC));
			}
			else
			{
				FL.motorTorque = 150f * FWDratio;
				FR.motorTorque = 150f * FWDratio;
				RL.motorTorque = 150f * RWDratio;
				RR.motorTorque = 150f * RWDratio;
			}
		}
		else
		{
			FL.brakeTorque = 0f + DiffDeceleration * FWDratio;
			FR.brakeTorque = 0f + DiffDeceleration * FWDratio;
			RL.brakeTorque = 0f + DiffDeceleration * RWDratio;
			RR.brakeTorque = 0f + DiffDeceleration * RWDratio;
		}
		// Runs after the brake logic, so the handbrake's 400 overrides any rear brake torque set
		// above.
		if (Input.GetKey(KeyCode.Space) || HandBrakeBool)
		{
			RL.brakeTorque = 400f;
			RR.brakeTorque = 400f;
		}
		// Converts wheel rpm into degrees for this step: rpm/60 revolutions per second, times 360,
		// times deltaTime.
		FLTrans.Rotate(FL.rpm / 60f * 360f * Time.deltaTime, 0f, 0f);
		FRTrans.Rotate(FR.rpm / 60f * 360f * Time.deltaTime, 0f, 0f);
		RLTrans.Rotate(RL.rpm / 60f * 360f * Time.deltaTime, 0f, 0f);
		RRTrans.Rotate(RR.rpm / 60f * 360f * Time.deltaTime, 0f, 0f);
		// Subtracts the mesh's local Z angle from the steer angle before writing the mesh yaw.
		float yaw = FL.steerAngle - FLTrans.localEulerAngles.z;
		Vector3 localEulerAngles5 = FLTrans.localEulerAngles;
		localEulerAngles5.y = yaw;
		FLTrans.localEulerAngles = localEulerAngles5;
		float yaw2 = FR.steerAngle - FRTrans.localEulerAngles.z;
		Vector3 localEulerAngles6 = FRTrans.localEulerAngles;
		localEulerAngles6.y = yaw2;
		FRTrans.localEulerAngles = localEulerAngles6;
		WheelPosition();
		// Forward grip falls as power rises; 300 power gives 0.1-0.03 = 0.07.
		float stiffness = 0.1f - EnginePower / 10000f;
		WheelFrictionCurve forwardFriction = FL.forwardFriction;
		forwardFriction.stiffness = stiffness;
		FL.forwardFriction = forwardFriction;
		float stiffness2 = 0.1f - EnginePower / 10000f;
		WheelFrictionCurve forwardFriction2 = FR.forwardFriction;
		forwardFriction2.stiffness = stiffness2;
		FR.forwardFriction = forwardFriction2;
		float stiffness3 = 0.1f - EnginePower / 10000f;
		WheelFrictionCurve forwardFriction3 = RL.forwardFriction;
		forwardFriction3.stiffness = stiffness3;
		RL.forwardFriction = forwardFriction3;
		float stiffness4 = 0.1f - EnginePower / 10000f;
		WheelFrictionCurve forwardFriction4 = RR.forwardFriction;
		forwardFriction4.stiffness = stiffness4;
		RR.forwardFriction = forwardFriction4;
		// Side grip falls with speed and with driven-wheel slip, and traction control damps the
		// slip term; at 6 m/s with no slip, 0.07/3 ≈ 0.023.
		float stiffness5 = 0.07f / (1f + base.rigidbody.velocity.magnitude / 3f) / (1f + ((Wheel)FL.GetComponent(typeof(Wheel))).ForwardSlipValue * (FWDratio * 2f * (1f - TC)));
		WheelFrictionCurve sidewaysFriction = FL.sidewaysFriction;
		sidewaysFriction.stiffness = stiffness5;
		FL.sidewaysFriction = sidewaysFriction;
		float stiffness6 = 0.07f / (1f + base.rigidbody.velocity.magnitude / 3f) / (1f + ((Wheel)FR.GetComponent(typeof(Wheel))).ForwardSlipValue * (FWDratio * 2f * (1f - TC)));
		WheelFrictionCurve sidewaysFriction2 = FR.sidewaysFriction;
		sidewaysFriction2.stiffness = stiffness6;
		FR.sidewaysFriction = sidewaysFriction2;
		float stiffness7 = 0.07f / (1f + base.rigidbody.velocity.magnitude / 3f) / (1f + ((Wheel)RL.GetComponent(typeof(Wheel))).ForwardSlipValue * (RWDratio * 2f * (1f - TC)));
		WheelFrictionCurve sidewaysFriction3 = RL.sidewaysFriction;
		sidewaysFriction3.stiffness = stiffness7;
		RL.sidewaysFriction = sidewaysFriction3;
		float stiffness8 = 0.07f / (1f + base.rigidbody.velocity.magnitude / 3f) / (1f + ((Wheel)RR.GetComponent(typeof(Wheel))).ForwardSlipValue * (RWDratio * 2f * (1f - TC)));
		WheelFrictionCurve sidewaysFriction4 = RR.sidewaysFriction;
		sidewaysFriction4.stiffness = stiffness8;
		RR.sidewaysFriction = sidewaysFriction4;
	}

	/// <summary>
	/// Casts down from each collider over suspension travel plus radius. On a hit, the mesh centre
	/// sits one radius above the hit point; on a miss, the mesh hangs at full suspension extension.
	/// </summary>
	public virtual void WheelPosition()
	{
		RaycastHit hitInfo = default(RaycastHit);
		if (Physics.Raycast(FL.transform.position, -FL.transform.up, out hitInfo, FL.suspensionDistance + FL.radius))
		{
			FLTrans.position = hitInfo.point + FL.transform.up * FL.radius;
		}
		else
		{
			FLTrans.position = FL.transform.position - FL.transform.up * FL.suspensionDistance;
		}
		if (Physics.Raycast(FR.transform.position, -FR.transform.up, out hitInfo, FR.suspensionDistance + FR.radius))
		{
			FRTrans.position = hitInfo.point + FR.transform.up * FR.radius;
		}
		else
		{
			FRTrans.position = FR.transform.position - FR.transform.up * FR.suspensionDistance;
		}
		if (Physics.Raycast(RL.transform.position, -RL.transform.up, out hitInfo, RL.suspensionDistance + RL.radius))
		{
			RLTrans.position = hitInfo.point + RL.transform.up * RL.radius;
		}
		else
		{
			RLTrans.position = RL.transform.position - RL.transform.up * RL.suspensionDistance;
		}
		if (Physics.Raycast(RR.transform.position, -RR.transform.up, out hitInfo, RR.suspensionDistance + RR.radius))
		{
			RRTrans.position = hitInfo.point + RR.transform.up * RR.radius;
		}
		else
		{
			RRTrans.position = RR.transform.position - RR.transform.up * RR.suspensionDistance;
		}
	}

	/// <summary>
	/// Only a Stationary touch over a button sets its flag; a touch in any other phase clears it.
	/// </summary>
	public virtual void Update()
	{
		Touch[] touches = Input.touches;
		int i = 0;
		int count;
		for (count = touches.Length; i < count; i++)
		{
			if (touches[i].phase == TouchPhase.Stationary && Gas.HitTest(touches[i].position))
			{
				GasBool = true;
			}
			else
			{
				GasBool = false;
			}
		}
		Touch[] touches2 = Input.touches;
		int j = 0;
		int count2;
		for (count2 = touches2.Length; j < count2; j++)
		{
			if (touches2[j].phase == TouchPhase.Stationary && Brake.HitTest(touches2[j].position))
			{
				BrakeBool = true;
			}
			else
			{
				BrakeBool = false;
			}
		}
		Touch[] touches3 = Input.touches;
		int k = 0;
		for (int count3 = touches3.Length; k < count3; k++)
		{
			if (touches3[k].phase == TouchPhase.Stationary && HandBrake.HitTest(touches3[k].position))
			{
				HandBrakeBool = true;
			}
			else
			{
				HandBrakeBool = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
