// A plain stand-in for the Unity engine: the frame loop, scenes, input, time and resources, with the
// members a host calls to drive them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: registers scenes, loads one and runs frames.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static string nextScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Replaces every object of the scene with the registered scene's.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach(GameObject obj in objects)
				obj.destroyed = true;
			objects.Clear();
			destroyed.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
		}

		/// <summary>
		/// Start of each new script, then Update of every started one, then OnGUI once for each GUI
		/// event (layout, then repaint); then pending Destroys and a level load take effect.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach(MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Callback(script, "Start");
			}
			foreach(MonoBehaviour script in Scripts().Where(s => s.started))
				Callback(script, "Update");
			GUI.draws.Clear();
			foreach(EventType type in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current.type = type;
				foreach(MonoBehaviour script in Scripts().Where(s => s.started))
					Callback(script, "OnGUI");
			}
			foreach(GameObject obj in destroyed.ToList())
				Remove(obj);
			destroyed.Clear();
			if(nextScene != null)
			{
				LoadScene(nextScene);
				nextScene = null;
			}
			Input.EndFrame();
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(o => o.active);
		}

		static List<MonoBehaviour> Scripts()
		{
			return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static void Remove(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			foreach(Transform child in obj.transform.children.ToList())
				Remove(child.gameObject);
			obj.transform.parent = null;
		}

		// As in the engine, an exception thrown by a script's callback is written out and the frame goes on.
		static void Callback(MonoBehaviour script, string method)
		{
			try
			{
				Call(script, method);
			}
			catch(Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}

		internal static void Call(MonoBehaviour script, string method)
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum EventType
	{
		Layout,
		Repaint
	}

	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> heldBefore = new HashSet<string>();

		// Host side: what is held from the next frame on, until Release.
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void Hold(string buttonName)
		{
			held.Add(buttonName);
		}

		public static void Hold(KeyCode key)
		{
			held.Add(key.ToString());
		}

		public static void Release()
		{
			axes.Clear();
			held.Clear();
		}

		internal static void EndFrame()
		{
			heldBefore = new HashSet<string>(held);
		}

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !held.Contains(key.ToString()) && heldBefore.Contains(key.ToString());
		}
	}

	/// <summary>
	/// Prefabs come from Resources/prefabs.txt beside the build output: one line a prefab with its
	/// name, glyph, tag, script and children ('-' for none), then the script's public fields as
	/// name=value. Every child carries a renderer with a blank material; textures are blank
	/// placeholders named by the file.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs;

		public static Object Load(string path)
		{
			prefabs ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "prefabs.txt"))
				.Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
				.Select(Prefab).ToDictionary(prefab => prefab.name);
			return prefabs.GetValueOrDefault(path);
		}

		static GameObject Prefab(string line)
		{
			string[] columns = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			GameObject prefab = new GameObject(columns[0], false) { glyph = columns[1][0] };
			if(columns[2] != "-")
				prefab.tag = columns[2];
			if(columns[3] != "-")
			{
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(columns[3])).First(t => t != null);
				Component script = prefab.AddComponent(type);
				foreach(string[] field in columns.Skip(5).Select(f => f.Split('=')))
				{
					FieldInfo info = type.GetField(field[0]);
					info.SetValue(script, Value(info.FieldType, field[1]));
				}
			}
			foreach(string childName in columns[4] == "-" ? new string[0] : columns[4].Split(','))
			{
				GameObject child = new GameObject(childName, false);
				child.AddComponent<Renderer>().sharedMaterial = new Material();
				child.transform.parent = prefab.transform;
			}
			return prefab;
		}

		static object Value(Type type, string text)
		{
			if(type.IsArray)
			{
				string[] items = text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for(int i = 0; i < items.Length; i++)
					array.SetValue(Value(type.GetElementType(), items[i]), i);
				return array;
			}
			if(typeof(Texture).IsAssignableFrom(type))
				return new Texture2D { name = text };
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
