/*
 * Gives the on-screen menu for spawning and tuning the player car. OnGUI draws the speed readout,
 * the traction-control toggle, the exit button, the tuning sliders and a button per prefab in
 * `Cars`, and writes the chosen values into this component's fields. Update copies those fields
 * every frame into the `Car` component of the object tagged "Player". Choosing a car destroys the
 * current Player object and spawns the prefab at this object's position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSpawnMenu : MonoBehaviour
{
	public GameObject[] Cars;

	public bool Menu;

	public bool Tune;

	public GameObject Car;

	public float FrontCamber;

	public float RearCamber;

	public float EnginePower = 200f;

	public float SteerLock = 30f;

	public bool TC;

	public virtual void Start()
	{
		SteerLock = 30f;
		EnginePower = 200f;
		FrontCamber = 5f;
		RearCamber = 5f;
	}

	public virtual void Update()
	{
		if (GameObject.FindGameObjectWithTag("Player") != null && Car == null)
		{
			Car = GameObject.FindGameObjectWithTag("Player");
		}
		// After the old car is destroyed, Car compares equal to null under Unity object equality,
		// so the check above picks up the newly spawned Player.
		if (Car != null)
		{
			Car.GetComponent<Car>().EngineTorque = (int)EnginePower;
			Car.GetComponent<Car>().SteerLock = (int)SteerLock;
			Car.GetComponent<Car>().FrontCamber = FrontCamber;
			Car.GetComponent<Car>().RearCamber = RearCamber;
			// Maps the toggle to a TC strength of 0.8 when on and 0 when off, and Car's grip,
			// brake and power formulas use that strength.
			if (TC)
			{
				Car.GetComponent<Car>().TC = 0.8f;
			}
			else
			{
				Car.GetComponent<Car>().TC = 0f;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (Car != null)
		{
			GUI.Box(new Rect(230f, 15f, 70f, 20f), Car.GetComponent<Car>().Speed.ToString() + " km/h");
			if (TC)
			{
				if (GUI.Button(new Rect(Screen.width - 150, 50f, 140f, 20f), "Traction Control ON"))
				{
					TC = !TC;
				}
			}
			else if (GUI.Button(new Rect(Screen.width - 150, 50f, 140f, 20f), "Traction Control OFF"))
			{
				TC = !TC;
			}
		}
		if (!Menu && GUI.Button(new Rect(10f, 10f, 100f, 30f), "Cars List"))
		{
			Menu = true;
		}
		if (GUI.Button(new Rect(Screen.width - 110, 10f, 100f, 30f), "Exit Game"))
		{
			Application.Quit();
		}
		if (GUI.Button(new Rect(120f, 10f, 100f, 30f), "Tune Car"))
		{
			Tune = !Tune;
		}
		if (Tune)
		{
			GUI.Box(new Rect(120f, 105f, 70f, 20f), "Power");
			GUI.Box(new Rect(500f, 105f, 70f, 20f), EnginePower.ToString("F1"));
			// The slider bounds set the allowed ranges: power 10–800, steer lock 30–60 and camber
			// 0–15.
			EnginePower = GUI.HorizontalSlider(new Rect(220f, 110f, 260f, 20f), EnginePower, 10f, 800f);
			GUI.Box(new Rect(120f, 135f, 70f, 20f), "Steer Look");
			GUI.Box(new Rect(500f, 135f, 70f, 20f), SteerLock.ToString("F1"));
			SteerLock = GUI.HorizontalSlider(new Rect(220f, 140f, 260f, 20f), SteerLock, 30f, 60f);
			GUI.Box(new Rect(120f, 170f, 90f, 20f), "Front Camber");
			// The label shows camber as negative, while Car applies +value to the left wheels and
			// −value to the right.
			GUI.Box(new Rect(500f, 170f, 70f, 20f), "-" + FrontCamber.ToString("F1"));
			FrontCamber = GUI.HorizontalSlider(new Rect(220f, 175f, 260f, 20f), FrontCamber, 0f, 15f);
			GUI.Box(new Rect(120f, 200f, 90f, 20f), "Rear Camber");
			GUI.Box(new Rect(500f, 200f, 70f, 20f), "-" + RearCamber.ToString("F1"));
			RearCamber = GUI.HorizontalSlider(new Rect(220f, 205f, 260f, 20f), RearCamber, 0f, 15f);
		}
		if (Menu)
		{
			// Buttons are numbered from 1 so the first one sits at y = 50, below the top row;
			// Cars[i - 1] maps each button to its prefab.
			for (int i = 1; i < Cars.Length + 1; i++)
			{
				if (!GUI.Button(new Rect(10f, 50 * i, 100f, 30f), Cars[i - 1].name))
				{
					continue;
				}
				GameObject gameObject;
				if (GameObject.FindGameObjectWithTag("Player") != null)
				{
					UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Player"));
					gameObject = (GameObject)UnityEngine.Object.Instantiate(Cars[i - 1], transform.position, transform.rotation);
					Menu = false;
					continue;
				}
				gameObject = (GameObject)UnityEngine.Object.Instantiate(Cars[i - 1], transform.position, transform.rotation);
				Menu = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
