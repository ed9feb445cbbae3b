// Stand-in for the Unity engine's input, screen, time, application and immediate GUI. The start
// sets the input and the click for each frame and prints what the GUI calls drew.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		W,
		S,
		Space
	}

	public enum TouchPhase
	{
		Stationary
	}

	public struct Touch
	{
		public TouchPhase phase;

		public Vector2 position;
	}

	public static class Input
	{
		public static List<KeyCode> keys = new List<KeyCode>();

		public static Vector3 acceleration;

		public static Touch[] touches = new Touch[0];

		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public static class Screen
	{
		public static int width;

		public static int height;
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Application
	{
		public static bool quitting;

		public static void Quit()
		{
			quitting = true;
		}
	}

	/// <summary>
	/// Immediate GUI in screen pixels from the top left; click is this frame's mouse click.
	/// </summary>
	public static class GUI
	{
		public static Vector2? click;

		public static List<string> drawn = new List<string>();

		public static void Box(Rect position, string text)
		{
			drawn.Add(text);
		}

		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			return Clicked(position);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Clicked(position) ? leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue) : value;
		}

		private static bool Clicked(Rect position)
		{
			return click.HasValue && position.Contains(click.Value);
		}
	}

	/// <summary>
	/// A screen texture: its pixelInset is moved by its transform position as a fraction of the
	/// screen, in pixels from the bottom left.
	/// </summary>
	public class GUITexture : Component
	{
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition)
		{
			Rect placed = pixelInset;
			placed.x += transform.position.x * Screen.width;
			placed.y += transform.position.y * Screen.height;
			return placed.Contains(screenPosition);
		}
	}
}
