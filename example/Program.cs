// Plays the engine's part: builds the scene in code, reads the player's input a line a frame, runs
// the frames on the stand-in engine and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each name's letters place a wheel in CarPrefab: a second letter L gives x -0.8 (else 0.8)
	/// and a first letter F gives z 1.3 (else -1.3), so "RL" sits at (-0.8, 0.4, -1.3).
	/// </summary>
	private static readonly string[] Corners = new string[] { "FL", "FR", "RL", "RR" };

	/// <summary>
	/// Quitting is checked before each read, so no line after the one that quits is read; every
	/// played line prints Show once.
	/// </summary>
	public static void Main()
	{
		Build();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			Play(line);
			Console.WriteLine(Show());
		}
	}

	/// <summary>
	/// The scene: three pedals, the menu with two car prefabs, and the chase camera.
	/// </summary>
	public static void Build()
	{
		// Clearing the roots and the quit flag lets Build rebuild the static scene from nothing,
		// as each test does in its constructor.
		Scene.roots.Clear();
		Application.quitting = false;
		Screen.width = 800;
		Screen.height = 480;
		// HitTest adds x times Screen.width to pixelInset.x, so the handbrake's inset moves 0.2 *
		// 800 = 160 pixels right.
		Pedal("Gas", 0f, 70f);
		Pedal("Brake", 0f, 100f);
		Pedal("HandBrake", 0.2f, 70f);
		CarSpawnMenu menu = Root("Menu").AddComponent<CarSpawnMenu>();
		menu.transform.position = new Vector3(10f, 0f, 20f);
		// The prefabs never join Scene.roots, so no frame runs them and no Find sees them; only
		// copies that Instantiate adds are live.
		menu.Cars = new GameObject[] { CarPrefab("Rear Drive", 0f, 1f, new int[] { 14, 12, 8, 6, 5 }, 0.9f), CarPrefab("Four Wheel Drive", 0.5f, 0.5f, new int[] { 13, 11, 7, 5, 4 }, 0.8f) };
		Root("Chase Camera").AddComponent<Camera1>();
	}

	private static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		Scene.roots.Add(root);
		return root;
	}

	private static void Pedal(string name, float x, float width)
	{
		GameObject pedal = Root(name);
		pedal.transform.position = new Vector3(x, 0f, 0f);
		pedal.AddComponent<GUITexture>().pixelInset = new Rect(0f, 10f, width, 100f);
	}

	/// <summary>
	/// The parent is set first because the parent setter keeps localPosition, which is then taken
	/// relative to it.
	/// </summary>
	private static Transform Child(Transform parent, string name, Vector3 localPosition)
	{
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		child.localPosition = localPosition;
		return child;
	}

	private static GameObject CarPrefab(string name, float fwd, float rwd, int[] gears, float peak)
	{
		GameObject car = new GameObject(name);
		car.tag = "Player";
		Car script = car.AddComponent<Car>();
		script.FWDratio = fwd;
		script.RWDratio = rwd;
		script.Gears = gears;
		// Straight lines join the keys: the rear drive's curve gives 0.4 at 0, 0.9 at 0.5 and 0.7
		// at 0.75.
		script.EngineCurve.AddKey(0f, 0.4f);
		script.EngineCurve.AddKey(0.5f, peak);
		script.EngineCurve.AddKey(1f, 0.5f);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		GameObject smoke = new GameObject("Smoke");
		smoke.AddComponent<DestroyTimerScript>();
		foreach (string corner in Corners)
		{
			// Under each holder sit the mesh "<corner>Wheel" and the collider named like the
			// holder, so "FL/FL" reaches the collider and "FL/FLWheel" the mesh.
			Transform holder = Child(car.transform, corner, new Vector3(corner[1] == 'L' ? -0.8f : 0.8f, 0.4f, corner[0] == 'F' ? 1.3f : -1.3f));
			Child(holder, corner + "Wheel", new Vector3(0f, 0f, 0f));
			GameObject wheel = Child(holder, corner, new Vector3(0f, 0f, 0f)).gameObject;
			WheelCollider collider = wheel.AddComponent<WheelCollider>();
			// GetGroundHit's ray reaches 0.3 + 0.2 = 0.5: at y 0.4 the wheel meets the ground, but
			// with the car posed at y 0.2 it sits at 0.6 and misses.
			collider.radius = 0.3f;
			collider.suspensionDistance = 0.2f;
			wheel.AddComponent<Wheel>().Smoke = smoke;
		}
		car.transform.Find("FL/FL").gameObject.tag = "Angle";
		Child(car.transform, "CAM", new Vector3(0f, 1f, 0f)).gameObject.tag = "CAM";
		Child(car.transform, "Shadow", new Vector3(0.5f, 0.05f, -0.5f)).gameObject.AddComponent<Shadow1>();
		Child(car.transform, "Orbit Camera", new Vector3(0f, 0f, 0f)).gameObject.AddComponent<MouseOrbit>();
		return car;
	}

	/// <summary>
	/// Runs one input line: an optional frame count, then words for keys, tilt, touches, a click,
	/// the mouse and what physics would give to the Player car.
	/// </summary>
	public static void Play(string line)
	{
		// A leading int is the frame count, and 0 runs none; without one, a single frame runs and
		// every word is input.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int i = 0;
		int frames;
		if (words.Length > 0 && int.TryParse(words[0], out frames))
		{
			i = 1;
		}
		else
		{
			frames = 1;
		}
		// Input resets on each line, so it lasts only this line's frames; the click is not cleared
		// between them and repeats on each.
		Input.keys.Clear();
		Input.axes.Clear();
		Input.acceleration = new Vector3(0f, 0f, 0f);
		GUI.click = null;
		List<Touch> touches = new List<Touch>();
		// The car is found once, before the words; a word that needs it ends the line with no
		// frame run.
		GameObject car = GameObject.FindGameObjectWithTag("Player");
		for (; i < words.Length; i++)
		{
			string word = words[i];
			if (car == null && (word == "rpm" || word == "speed" || word == "slip" || word == "pose"))
			{
				Console.WriteLine("no car yet: pick one from the Cars List");
				return;
			}
			switch (word)
			{
				case "w":
					Input.keys.Add(KeyCode.W);
					break;
				case "s":
					Input.keys.Add(KeyCode.S);
					break;
				case "space":
					Input.keys.Add(KeyCode.Space);
					break;
				case "tilt":
					// Each words[++i] consumes an argument; a missing one throws
					// IndexOutOfRangeException, and a non-number throws FormatException.
					Input.acceleration = new Vector3(Number(words[++i]), 0f, 0f);
					break;
				case "touch":
					touches.Add(new Touch { phase = TouchPhase.Stationary, position = new Vector2(Number(words[++i]), Number(words[++i])) });
					break;
				case "click":
					GUI.click = new Vector2(Number(words[++i]), Number(words[++i]));
					break;
				case "mouse":
					Input.axes["Mouse X"] = Number(words[++i]);
					Input.axes["Mouse Y"] = Number(words[++i]);
					Input.axes["Mouse ScrollWheel"] = Number(words[++i]);
					break;
				case "rpm":
					float rpm = Number(words[++i]);
					foreach (string corner in Corners)
					{
						Wheel(car, corner).rpm = rpm;
					}
					break;
				case "speed":
					// Speed is along the car's facing: at yaw 90, "speed 5" gives about (5, 0, 0).
					car.GetComponent<Rigidbody>().velocity = car.transform.rotation * new Vector3(0f, 0f, Number(words[++i]));
					break;
				case "slip":
					WheelCollider wheel = Wheel(car, words[++i]);
					// GetGroundHit returns these slips only while the wheel's ray reaches the
					// ground.
					wheel.groundHit.forwardSlip = Number(words[++i]);
					wheel.groundHit.sidewaysSlip = Number(words[++i]);
					break;
				case "pose":
					car.transform.position = new Vector3(Number(words[++i]), Number(words[++i]), Number(words[++i]));
					car.transform.eulerAngles = new Vector3(0f, Number(words[++i]), 0f);
					break;
				default:
					// An unknown word drops the whole line, touches included, and runs no frame.
					Console.WriteLine("unknown input: " + word);
					return;
			}
		}
		Input.touches = touches.ToArray();
		for (int frame = 0; frame < frames && !Application.quitting; frame++)
		{
			Scene.Frame();
		}
	}

	private static WheelCollider Wheel(GameObject car, string corner)
	{
		// This is the collider child under the holder; the holder's own angles are the camber that
		// Show prints.
		return car.transform.Find(corner + "/" + corner).GetComponent<WheelCollider>();
	}

	private static float Number(string text)
	{
		// Invariant culture parses "0.6" the same in any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What the screen would show, and the state that the jobs change.
	/// </summary>
	public static string Show()
	{
		// Frame clears GUI.drawn first, so this is only the last frame's GUI.
		List<string> shown = new List<string> { "gui: " + string.Join(" | ", GUI.drawn) };
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
		{
			Car car = player.GetComponent<Car>();
			shown.Add(string.Format(CultureInfo.InvariantCulture, "car {0}: speed {1} gear {2} rpm {3:F0} power {4:F1} angle {5:F2} gas {6} brake {7} handbrake {8} reverse {9} tc {10} pitch {11:F3}", player.name, car.Speed, car.Gear, car.CurrentRPM, car.EnginePower, car.Angle, car.GasBool, car.BrakeBool, car.HandBrakeBool, car.R, car.TC, player.GetComponent<AudioSource>().pitch));
			foreach (string corner in Corners)
			{
				WheelCollider wheel = Wheel(player, corner);
				Transform mesh = player.transform.Find(corner + "/" + corner + "Wheel");
				shown.Add(string.Format(CultureInfo.InvariantCulture, "{0}: motor {1:F1} brake {2:F1} forward {3:F4} sideways {4:F4} camber {5} mesh {6} at {7}", corner, wheel.motorTorque, wheel.brakeTorque, wheel.forwardFriction.stiffness, wheel.sidewaysFriction.stiffness, wheel.transform.parent.localEulerAngles, mesh.localEulerAngles, mesh.position));
			}
		}
		foreach (string name in new string[] { "Chase Camera", "Orbit Camera", "Shadow" })
		{
			GameObject shownObject = GameObject.Find(name);
			if (shownObject)
			{
				shown.Add(name + ": at " + shownObject.transform.position + " angles " + shownObject.transform.eulerAngles);
			}
		}
		// Only Smoke reachable from the roots counts, not the one that the prefabs share.
		shown.Add("smoke: " + Scene.All().Count(g => g.name == "Smoke"));
		return string.Join(Environment.NewLine, shown);
	}
}
