// A plain stand-in for the Unity engine: objects, components and the scene hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public class Object
	{
		public string name;

		internal virtual bool Alive()
		{
			return true;
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = a is not null && a.Alive();
			bool aliveB = b is not null && b.Alive();
			return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones a prefab or scene object into the scene, with its name, tag, glyph, scripts with their
		/// public field values, and children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame, with the object's children.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			Engine.destroyed.Add(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Live().SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		/// <summary>
		/// The placeholder art: the character a text screen draws for this object.
		/// </summary>
		public char glyph = ' ';
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			if(inScene)
				Engine.objects.Add(this);
		}

		internal override bool Alive()
		{
			return !destroyed;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the parameterless method of that name, of any access, on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Live().FirstOrDefault(o => o.tag == tag);
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active, glyph = glyph };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach(Component component in components)
			{
				Component clone = copy.AddComponent(component.GetType());
				foreach(FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					field.SetValue(clone, field.GetValue(component));
			}
			foreach(Transform child in transform.children)
				child.gameObject.Clone().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }

		public bool active
		{
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		internal override bool Alive()
		{
			return gameObject.Alive();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
