// A plain stand-in for the Unity engine: built-in components, assets and the immediate-mode GUI,
// which record what they are told for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Shader shader;
		public Texture mainTexture;

		public Material()
		{
			name = "blank";
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material instance;

		// As in the engine, the first access gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if(instance is null)
					sharedMaterial = instance = new Material(sharedMaterial);
				return instance;
			}
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public class Light : Component
	{
		public Color color = new Color(1, 1, 1);
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
		public Font font;
	}

	public class GUITexture : Component
	{
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1);
		/// <summary>
		/// Host side: every DrawTexture of the frame's repaint, with the colour it was drawn in.
		/// </summary>
		public static readonly List<(Texture texture, Rect position, Color color)> draws = new List<(Texture, Rect, Color)>();

		public static void DrawTexture(Rect position, Texture image)
		{
			if(Event.current.type == EventType.Repaint)
				draws.Add((image, position, color));
		}
	}
}
