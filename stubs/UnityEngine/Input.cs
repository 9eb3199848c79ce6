// Stand-in for UnityEngine's camera, collider, input, application, time and PlayerPrefs. The input's state
// is set by the start; PlayerPrefs are kept in a plain key=value file, as Unity keeps them between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 here, unlike Unity, where width and height follow the real window or
		/// device screen.
		/// </summary>
		public static int width
		{
			get { return 480; }
		}

		public static int height
		{
			get { return 800; }
		}
	}

	// Orthographic, over the fixed screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
				return tagged.Length > 0 ? tagged[0].GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3((point.x - centre.x) / unit + Screen.width / 2f, (point.y - centre.y) / unit + Screen.height / 2f, point.z - centre.z);
		}
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 centre = transform.position, scale = transform.lossyScale;
			return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// Taps come as the mouse: there are no touches here.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode key;

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch();
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetKey(KeyCode code)
		{
			return code == key;
		}
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;

		// There is no browser here: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening " + url);
		}
	}

	public static class Time
	{
		public static float fixedTime;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					prefs[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
		}

		/// <summary>
		/// PlayerPrefs here hold only ints, unlike Unity, which also stores floats and strings.
		/// </summary>
		public static int GetInt(string key)
		{
			return prefs.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllLines(file, prefs.Select(pref => pref.Key + "=" + pref.Value));
		}
	}
}
