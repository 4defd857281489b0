// Stands in for Unity: the components, values and services that src/ and the example call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Canvas : Behaviour { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		// A top-down orthographic view: world x and z give viewport x and y.
		public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(
			0.5f + (p.x - transform.position.x) / (2 * orthographicSize),
			0.5f + (p.z - transform.position.z) / (2 * orthographicSize),
			transform.position.y - p.y);
	}

	public class Animator : Behaviour
	{
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class Animation : Behaviour
	{
		public string state;
		public void Play(string animationName) => state = animationName;
	}

	// Keeps its destination and speed; it does not move the agent.
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public static class Resources
	{
		// One named after the file when the build's Resources folder holds a file of that name, else null.
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Engine.Reset clears them; Unity saves them on the device.
		/// </summary>
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts exactly step scaled by timeScale, where Unity measures real frame
		/// time.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
	}

	public enum KeyCode { Escape, M }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.held == key;
		public static bool GetKeyUp(KeyCode key) => Engine.up == key;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		// Kept so the example can show them.
		public static bool quitRequested;
		public static readonly List<string> openedURLs = new List<string>();

		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void Quit() => quitRequested = true;
		public static void OpenURL(string url) => openedURLs.Add(url);
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 × 480 screen; Unity reports the device's size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	// The player's log, on standard error.
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b) =>
			(float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Holds only the rotation that GUIUtility.RotateAroundPivot puts in force.
	public struct Matrix4x4
	{
		public float angle;
		public Vector2 pivot;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		// This frame's draws, each with the rotation then in force.
		public static readonly List<(Texture texture, Rect rect, Matrix4x4 matrix)> draws = new List<(Texture, Rect, Matrix4x4)>();
		public static void DrawTexture(Rect position, Texture image) => draws.Add((image, position, matrix));
	}

	public static class GUIUtility
	{
		/// <summary>
		/// The angles add up, but only the latest pivot is kept, while Unity composes full
		/// matrices.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
			GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint };
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class RPC : Attribute { }
}
