// Stand-in for UnityEngine's drawing and sound: a renderer is not rebuilt, so these keep their values and
// draw nothing; a sound played prints one line naming its clip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class ParticleSystem : Component
	{
		public int maxParticles;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class Gizmos
	{
		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("Playing " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(int id)
		{
		}

		public static int StringToHash(string name)
		{
			return name.GetHashCode();
		}
	}

	public static class Resources
	{
		// Resources/<path>.png as Unity returns a sliced sheet: its Texture2D first, then a Sprite for each
		// sprite that its .png.meta names, in order.
		public static Object[] LoadAll(string path)
		{
			string sheet = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			List<Object> assets = new List<Object>();
			if (!File.Exists(sheet))
				return assets.ToArray();
			assets.Add(new Texture2D { name = path });
			foreach (string line in File.ReadAllLines(sheet + ".meta"))
				if (line.Trim().StartsWith("- name: "))
					assets.Add(new Sprite { name = line.Trim().Substring("- name: ".Length) });
			return assets.ToArray();
		}
	}
}
