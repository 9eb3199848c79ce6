// Not Unity API: the part of Unity's player that the start calls. It holds the scene, loads a fresh one,
// and runs frames: Start, Update and OnMouseUp found by name, as Unity finds its messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		static GameObject pressed;
		static bool wasHeld;

		// Every object of the scene before is gone; PlayerPrefs are read back from the file.
		public static void LoadScene(string prefsFile)
		{
			Object.loadedScene++;
			objects.Clear();
			destroying.Clear();
			pressed = null;
			wasHeld = Input.mouseHeld = false;
			Input.key = KeyCode.None;
			Time.fixedTime = 0;
			PlayerPrefs.Load(prefsFile);
		}

		// A template: Find does not see it and frames do not run it; Instantiate puts its clone in the scene.
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform)
				Prefab(child.gameObject);
			return prefab;
		}

		public static void RunFrame()
		{
			GameObject[] scene = objects.ToArray();
			foreach (GameObject gameObject in scene)
				foreach (MonoBehaviour behaviour in Behaviours(gameObject).Where(behaviour => !behaviour.started))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (GameObject gameObject in scene)
				foreach (MonoBehaviour behaviour in Behaviours(gameObject).Where(behaviour => behaviour.started))
					Send(behaviour, "Update");

			if (Input.mouseHeld && !wasHeld)
				pressed = UnderMouse();
			if (!Input.mouseHeld && wasHeld && pressed)
				foreach (MonoBehaviour behaviour in Behaviours(pressed))
					Send(behaviour, "OnMouseUp");
			wasHeld = Input.mouseHeld;

			foreach (GameObject gameObject in destroying)
			{
				gameObject.transform.parent = null;
				Remove(gameObject);
			}
			destroying.Clear();
			Time.fixedTime += 1f / Application.targetFrameRate;
		}

		// PlayerPrefs are saved on quit.
		public static void Quit()
		{
			PlayerPrefs.Save();
		}

		static MonoBehaviour[] Behaviours(GameObject gameObject)
		{
			return gameObject.components.OfType<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToArray();
		}

		static GameObject UnderMouse()
		{
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			for (int i = objects.Count - 1; i >= 0; i--)
			{
				BoxCollider2D box = objects[i].GetComponent<BoxCollider2D>();
				if (box && box.OverlapPoint(new Vector2(point.x, point.y)))
					return objects[i];
			}
			return null;
		}

		static void Remove(GameObject gameObject)
		{
			objects.Remove(gameObject);
			gameObject.destroyed = gameObject.transform.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			foreach (Transform child in gameObject.transform)
				Remove(child.gameObject);
		}

		// An exception thrown by a message is printed and the frame goes on, as in Unity.
		internal static void Send(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null)
				return;
			try
			{
				method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
