/*
 * Plays each job of the game through Program the way the console would: the constructor rebuilds
 * the static scene, Spawn picks a car from the menu and lets its scripts start, and each Play line
 * sets one round of input and runs its frames. The asserts then read the live Car, its
 * WheelColliders and transforms, or the text of Program.Show. The scene, input and GUI are static,
 * so each test relies on Build clearing them first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the game played through the scene that the example builds, on the player's input.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a freshly built scene.
	/// </summary>
	public JobTests()
	{
		Program.Build();
	}

	/// <summary>
	/// Opens the Cars List and picks a row (1 rear drive, 2 four-wheel drive), then lets it start.
	/// </summary>
	private static Car Spawn(int row)
	{
		// Rows sit 50 pixels apart from y 15, so row 1 is clicked at y 65 and row 2 at y 115.
		Program.Play("click 20 20");
		Program.Play("click 20 " + (15 + 50 * row));
		// The copy joins the roots during a frame, after that frame gathered its scripts, so one
		// more frame is needed to run its Start.
		Program.Play("");
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
	}

	private static Transform Find(string name)
	{
		return GameObject.Find(name).transform;
	}

	[Fact]
	public void GasDrivesTheWheelsFromTheEngineCurve()
	{
		Car car = Spawn(1);
		Program.Play("rpm 24 speed 5 w");
		// 24 rpm in gear 1 (ratio 12) is 4500 of 9000; the curve gives 0.9 there:
		// 0.9 * 200 * 1.7 / (0.8 + 12 / 30) / (2.4 / 4) = 425, all on the rear wheels.
		Assert.Equal(4500f, car.CurrentRPM, 1);
		Assert.Equal(425f, car.EnginePower, 1);
		Assert.Equal(-425f, car.RL.motorTorque, 1);
		Assert.Equal(-425f, car.RR.motorTorque, 1);
		Assert.Equal(0f, car.FL.motorTorque, 1);
		Assert.Equal(20, car.Speed);
		// The pitch eases from 0.9, where the idle frame left it, toward 0.5.
		Assert.Equal(0.86f, car.audio.pitch, 3);
	}

	[Fact]
	public void GearsStayWithinTheirBoundsAndNoDriveAtMaxRpm()
	{
		Car car = Spawn(1);
		Program.Play("rpm 40 w");
		Assert.Equal(1, car.Gear);
		Program.Play("rpm 46 w");
		Assert.Equal(2, car.Gear);
		// Ten frames at rpm 46 climb to gear 4 and hold there; once CurrentRPM reaches MaxRPM, the
		// test expects no drive and a 0.5 brake.
		Program.Play("10 rpm 46 w");
		Assert.Equal(4, car.Gear);
		Assert.True(car.CurrentRPM >= car.MaxRPM);
		Assert.Equal(0f, car.RL.motorTorque);
		Assert.Equal(0.5f, car.RL.brakeTorque);
		Program.Play("10 rpm 1");
		Assert.Equal(1, car.Gear);
	}

	[Fact]
	public void BrakesAndWithNoPedalOnlyTheDrag()
	{
		Car car = Spawn(2);
		Program.Play("speed 5 s");
		// TC is off: 500 * 0.5 * (1 - 0.5) * (0.5 + 1) on each wheel of the four-wheel drive.
		Assert.Equal(187.5f, car.FL.brakeTorque, 1);
		Assert.Equal(187.5f, car.RR.brakeTorque, 1);
		Program.Play("speed 5");
		Assert.Equal(0.25f, car.FL.brakeTorque, 3);
		Assert.Equal(0f, car.RL.motorTorque);
		// Touch 600 50 lies on the brake pedal, which spans 570..670 by 5.6..105.6 pixels, so it
		// brakes as the s key does.
		Program.Play("2 speed 5 touch 600 50");
		Assert.True(car.BrakeBool);
		Assert.Equal(187.5f, car.RL.brakeTorque, 1);
	}

	[Fact]
	public void BrakingUnderHalfAMetreASecondReversesUntilGas()
	{
		Car car = Spawn(1);
		// Braking at 0.6 does not reverse, but at 0.4 it does, giving the rear wheels +150, the
		// opposite sign to gas; reverse then holds at 0.6 until gas clears it.
		Program.Play("speed 0.6 s");
		Assert.False(car.R);
		Program.Play("speed 0.4 s");
		Assert.True(car.R);
		Assert.Equal(150f, car.RL.motorTorque);
		Assert.Equal(0f, car.FL.motorTorque);
		Program.Play("speed 0.6 s");
		Assert.True(car.R);
		Program.Play("speed 0.6 w");
		Assert.False(car.R);
		Assert.True(car.RL.motorTorque < 0f);
	}

	[Fact]
	public void HandbrakeOverridesTheRearBrakes()
	{
		Car car = Spawn(2);
		Program.Play("speed 5 s space");
		Assert.Equal(400f, car.RL.brakeTorque);
		Assert.Equal(400f, car.RR.brakeTorque);
		Assert.Equal(187.5f, car.FL.brakeTorque, 1);
		// The handbrake's inset of -73, moved by 0.2 * 800, covers 87..157, so touch 100 50 holds
		// it: the rear wheels keep 400 while the front fall to the drag.
		Program.Play("2 speed 5 touch 100 50");
		Assert.True(car.HandBrakeBool);
		Assert.Equal(400f, car.RL.brakeTorque);
		Assert.Equal(0.25f, car.FL.brakeTorque, 3);
	}

	[Fact]
	public void TractionControlSoftensBrakesAndCutsPowerOnSlip()
	{
		Car car = Spawn(1);
		// Click 700 60 is the Traction Control button; by the next line TC reads 0.8.
		Program.Play("click 700 60");
		Program.Play("2 rpm 24 speed 5 s");
		Assert.Equal(0.8f, car.TC);
		// 500 * (1 - 0.5) * (0.5 + 1 - 0.8)
		Assert.Equal(175f, car.RL.brakeTorque, 1);
		Program.Play("rpm 24 speed 5 w slip RL 1 0 slip RR 1 0");
		Program.Play("rpm 24 speed 5 w");
		// Rear slip 1 with TC 0.8 makes the divisor (1.2 + 0.4) * 2 / 4 instead of 0.6.
		Assert.Equal(425f * 0.6f / 0.8f, car.EnginePower, 0.01f);
	}

	[Fact]
	public void TiltSteersTheFrontWheelsEased()
	{
		Car car = Spawn(2);
		Program.Play("tilt 0.1");
		// Target 0.1 * 30 * 3 = 9 degrees, eased by SteerSpeed 0.1.
		Assert.Equal(0.9f, car.Angle, 3);
		Assert.Equal(0.9f, car.FL.steerAngle, 3);
		Assert.Equal(0.9f, car.FR.steerAngle, 3);
		Assert.Equal(0.9f, car.FLTrans.localEulerAngles.y, 2);
		Assert.Equal(0f, car.RLTrans.localEulerAngles.y, 2);
	}

	[Fact]
	public void SteeringIsClampedToTheSteerLock()
	{
		Car car = Spawn(1);
		// Fifty frames of full tilt reach the 30-degree lock exactly, and the opposite tilt
		// reaches -30.
		Program.Play("50 tilt 1");
		Assert.Equal(30f, car.Angle);
		Program.Play("50 tilt -1");
		Assert.Equal(-30f, car.FL.steerAngle);
	}

	[Fact]
	public void WheelMeshesSpinSitOnTheGroundAndTakeCamber()
	{
		Car car = Spawn(1);
		Program.Play("rpm 60");
		// 60 rpm is one turn a second: 7.2 degrees in a 0.02 s frame.
		Assert.Equal(7.2f, car.RLTrans.localEulerAngles.x, 2);
		Assert.Equal(0.3f, car.FLTrans.position.y, 2);
		// Camber reads 5 on the left and 355 on the right, since eulerAngles wraps -5 into 0..360.
		Assert.Equal(5f, car.FLCamber.localEulerAngles.z, 2);
		Assert.Equal(355f, car.FRCamber.localEulerAngles.z, 2);
		Assert.Equal(5f, car.RLCamber.localEulerAngles.z, 2);
		Assert.Equal(355f, car.RRCamber.localEulerAngles.z, 2);
		Program.Play("pose 10 0.2 20 0");
		// Out of reach of the ground: hanging at full droop, 0.2 below the wheel at 0.6.
		Assert.Equal(0.4f, car.FLTrans.position.y, 2);
	}

	[Fact]
	public void GripFallsWithPowerSpeedAndSlip()
	{
		Car car = Spawn(1);
		Program.Play("rpm 24 speed 6");
		Assert.Equal(0.1f - 0.0425f, car.RL.forwardFriction.stiffness, 4);
		Assert.Equal(0.07f / 3f, car.RL.sidewaysFriction.stiffness, 4);
		Program.Play("rpm 24 speed 6 slip RL 0.5 0");
		Program.Play("rpm 24 speed 6");
		// TC off: 1 + 0.5 * 2 halves the side grip of the slipping wheel only.
		Assert.Equal(0.07f / 6f, car.RL.sidewaysFriction.stiffness, 4);
		Assert.Equal(0.07f / 3f, car.RR.sidewaysFriction.stiffness, 4);
	}

	[Fact]
	public void TouchPedalsAreLaidOutPressedByTheLastTouchAndFoundAgain()
	{
		Car car = Spawn(1);
		Assert.Equal(700f, car.Gas.pixelInset.x);
		Assert.Equal(570f, car.Brake.pixelInset.x);
		// With the screen at 800 by 480, the pedals are laid out with gas at 700, brake at 570
		// raised 5.6, and handbrake at -73 before its 160-pixel shift.
		Assert.Equal(5.6f, car.Brake.pixelInset.y);
		Assert.Equal(-73f, car.HandBrake.pixelInset.x);
		Program.Play("touch 710 50");
		Assert.True(car.GasBool);
		// With two touches the last in the list decides, so gas is off and brake on; with no
		// touch, the last pedal stays pressed.
		Program.Play("touch 710 50 touch 600 50");
		Assert.False(car.GasBool);
		Assert.True(car.BrakeBool);
		Program.Play("");
		Assert.True(car.BrakeBool);
		car.Gas = null;
		Program.Play("touch 710 50");
		Assert.True(car.GasBool);
		Assert.Equal(700f, car.Gas.pixelInset.x);
	}

	[Fact]
	public void SkiddingWheelsPuffSmokeEachFrame()
	{
		Spawn(1);
		// Three frames of the same slip leave three puffs, one per frame.
		Program.Play("3 slip FL 0 0.6");
		Assert.Contains("smoke: 3", Program.Show());
	}

	[Fact]
	public void SmokeNeedsGroundAndSlipPastSkidStart()
	{
		Spawn(1);
		// FL sideways -0.6 and FR forward 0.6 each puff once; the next line's slips add none, nor
		// does FL sideways 0.6 while the car is posed out of ground reach.
		Program.Play("slip FL 0 -0.6 slip FR 0.6 0");
		Assert.Contains("smoke: 2", Program.Show());
		Program.Play("slip FL -0.6 0.4 slip FR 0.5 -0.5");
		Assert.Contains("smoke: 2", Program.Show());
		Program.Play("pose 10 0.2 20 0 slip FL 0 0.6");
		Assert.Contains("smoke: 2", Program.Show());
	}

	[Fact]
	public void SmokeDestroysItselfAfterDestroyAfter()
	{
		Spawn(1);
		Program.Play("slip FL 0 0.6");
		// One puff is still there 96 frames after the first slip and gone 10 frames later; at
		// deltaTime 0.02 that is 1.92 s and 2.12 s.
		Program.Play("95 slip FL 0 0");
		Assert.Contains("smoke: 1", Program.Show());
		Program.Play("10");
		Assert.Contains("smoke: 0", Program.Show());
	}

	[Fact]
	public void ChaseCameraFollowsTheCarAndRollsWithTheSteer()
	{
		Spawn(1);
		Transform camera = Find("Chase Camera");
		// The car spawns at z 20 facing +z, and the camera sits 6.4 behind it.
		Assert.Equal(13.6f, camera.position.z, 2);
		// Posed at the origin facing +x for 200 frames, the camera ends at x -6.4 and yaw 90, 1.4
		// above the CAM point.
		Program.Play("200 pose 0 0 0 90 tilt 0.1");
		Assert.Equal(-6.4f, camera.position.x, 1);
		Assert.Equal(90f, camera.eulerAngles.y, 1);
		Assert.Equal(1f + 1.4f, camera.position.y, 1);
		// Steer 9 degrees: the roll is 10% of -36.
		Assert.Equal(360f - 3.6f, camera.eulerAngles.z, 1);
		Spawn(2);
		Program.Play("200");
		Assert.Equal(13.6f, camera.position.z, 1);
		Assert.Equal(GameObject.FindGameObjectWithTag("CAM").transform, camera.GetComponent<Camera1>().car);
	}

	[Fact]
	public void OrbitCameraTurnsWithTheMouseAndZooms()
	{
		Spawn(1);
		Transform orbit = Find("Orbit Camera");
		// Mouse X 1 for one line gives 5 degrees of yaw; five frames of Y -10 stop at the
		// 80-degree limit.
		Program.Play("mouse 1 0 0");
		Program.Play("");
		Assert.Equal(5f, orbit.eulerAngles.y, 2);
		Program.Play("5 mouse 0 -10 0");
		Program.Play("");
		Assert.Equal(80f, orbit.eulerAngles.x, 1);
		// Scroll 1 brings the distance to 4, -20 pushes it to the cap of 20, and 20 pulls it to
		// the floor of 2.
		Program.Play("mouse 0 0 1");
		Assert.Equal(4f, (orbit.position - Find("CAM").position).magnitude, 2);
		Program.Play("mouse 0 0 -20");
		Assert.Equal(20f, (orbit.position - Find("CAM").position).magnitude, 2);
		Program.Play("mouse 0 0 20");
		Assert.Equal(2f, (orbit.position - Find("CAM").position).magnitude, 2);
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps()
	{
		// Below -360 it adds 360 once and above 360 it subtracts 360 once, then clamps: -370 gives
		// -10, 370 gives 10 and 100 gives 80.
		Assert.Equal(-10f, MouseOrbit.ClampAngle(-370f, -360f, 360f));
		Assert.Equal(10f, MouseOrbit.ClampAngle(370f, -360f, 360f));
		Assert.Equal(80f, MouseOrbit.ClampAngle(100f, -20f, 80f));
	}

	[Fact]
	public void ShadowFollowsTheCarOnTheGround()
	{
		Spawn(1);
		// The shadow is expected on the car's x and z, 0.05 above the ground, with the car's yaw
		// of 30, not at its rotated local offset.
		Program.Play("pose 5 0 7 30");
		Transform shadow = Find("Shadow");
		Assert.Equal(5f, shadow.position.x, 3);
		Assert.Equal(7f, shadow.position.z, 3);
		Assert.Equal(0.05f, shadow.position.y, 3);
		Assert.Equal(30f, shadow.eulerAngles.y, 2);
	}

	[Fact]
	public void CarsListSpawnsThePickedCarAtTheMenu()
	{
		Program.Play("click 20 20");
		Assert.Contains("[Rear Drive] | [Four Wheel Drive]", Program.Show());
		Program.Play("click 20 115");
		Program.Play("");
		GameObject car = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal("Four Wheel Drive", car.name);
		Assert.Equal(20f, car.transform.position.z);
		Assert.DoesNotContain("[Rear Drive]", Program.Show());
	}

	[Fact]
	public void RespawnKeepsOnePlayerWithTheTunedValues()
	{
		Spawn(1);
		// Click 150 20 opens the tuning panel and 350 115 moves a slider; the respawned car keeps
		// the tuned 405.
		Program.Play("click 150 20");
		Program.Play("click 350 115");
		Spawn(2);
		Assert.Single(Scene.All().FindAll(g => g.tag == "Player"));
		Assert.Equal(405, GameObject.FindGameObjectWithTag("Player").GetComponent<Car>().EngineTorque);
	}

	[Fact]
	public void TuneCarSlidersAndTractionControlReachTheCar()
	{
		Car car = Spawn(1);
		Program.Play("click 150 20");
		Assert.Contains("Power | 200.0 | Steer Look | 30.0 | Front Camber | -5.0 | Rear Camber | -5.0", Program.Show());
		Program.Play("click 350 145");
		Program.Play("click 350 180");
		Program.Play("speed 5");
		Assert.Equal(45, car.SteerLock);
		Assert.Equal(7.5f, car.FrontCamber, 3);
		// The tuned 45 is expected back after a frame, even after the field is changed by hand.
		car.SteerLock = 10;
		Program.Play("click 700 60");
		Program.Play("speed 5");
		Assert.Equal(45, car.SteerLock);
		Assert.Equal(0.8f, car.TC);
		Assert.Contains("20 km/h | [Traction Control ON]", Program.Show());
		Program.Play("click 150 20");
		Assert.DoesNotContain("Power", Program.Show());
		Program.Play("click 700 60");
		Program.Play("");
		Assert.Equal(0f, car.TC);
	}

	[Fact]
	public void ExitGameQuits()
	{
		StringWriter screen = new StringWriter();
		Console.SetOut(screen);
		// Main reads "click 750 20", which quits, and the loop stops before the second line, so
		// the Cars List is never opened.
		Console.SetIn(new StringReader("click 750 20\nclick 20 20\n"));
		Program.Main();
		Assert.True(Application.quitting);
		Assert.DoesNotContain("[Rear Drive]", screen.ToString());
	}
}
