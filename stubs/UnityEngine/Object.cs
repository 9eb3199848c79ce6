// Stand-in for UnityEngine, which is an engine and is not rebuilt: objects, game objects, components and
// transforms, holding only what the Poker Kingdoms scripts call, in Unity 4's shape.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int lastID;
		internal static int loadedScene;
		internal int instanceID = ++lastID;
		int scene = loadedScene;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID()
		{
			return instanceID;
		}

		// False when null, destroyed, or left behind by a scene that is no longer loaded.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed && o.scene == loadedScene;
		}

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (!a && !b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return instanceID;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; a component throws on the cast. Unity instead
			// copies the component's whole object and returns the copied component.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object o)
		{
			GameObject gameObject = o as GameObject;
			if (gameObject)
				PlayerLoop.destroying.Add(gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			PlayerLoop.objects.Add(this);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			PlayerLoop.Send(component, "Awake");
			return component;
		}

		// By name, or by a "Parent/Child" path.
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject gameObject in PlayerLoop.objects)
			{
				Transform found = gameObject.name == names[0] ? gameObject.transform : null;
				for (int i = 1; found != null && i < names.Length; i++)
					found = found.Find(names[i]);
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.objects.FindAll(gameObject => gameObject.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.rotation = transform.rotation;
			foreach (Component component in components)
				component.CloneTo(clone);
			foreach (Transform child in transform)
				child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// A copy with the same field values, on the clone of its object.
		internal void CloneTo(GameObject clone)
		{
			// Fields that point at other components or objects still point at the originals.
			// Unity's Instantiate instead redirects references inside the copied hierarchy to the
			// copies.
			Component copy = (Component)MemberwiseClone();
			copy.instanceID = ++lastID;
			copy.gameObject = clone;
			copy.started = false;
			clone.components.Add(copy);
			PlayerLoop.Send(copy, "Awake");
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 position
		{
			// Parent rotation is ignored here, unlike Unity, whose world position also turns with
			// every parent's rotation.
			get { return parentTransform != null ? parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition) : localPosition; }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value - parentTransform.position, scale = parentTransform.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public Vector3 lossyScale
		{
			get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
		}

		// Setting it keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string childName)
		{
			return children.Find(child => child.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}
}
