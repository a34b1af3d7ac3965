using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part for a text screen: starts at the intro scene, takes one command a line from
/// standard input, holds its key for one frame, runs one second of game time and prints the screen.
/// </summary>
public static class Program
{
	const float frameTime = 0.05f;

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("credits");
		Engine.Frame(frameTime);
		Print();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Step(line.Trim());
			Print();
		}
	}

	/// <summary>
	/// Holds the command's key for one frame, then runs one second of game time with no key.
	/// </summary>
	public static void Step(string command)
	{
		Hold(command);
		Engine.Frame(frameTime);
		Input.Release();
		for(int i = 0; i < 20 && !Engine.quit; i++)
			Engine.Frame(frameTime);
	}

	static void Hold(string command)
	{
		switch(command)
		{
			case "left": Input.SetAxis("Horizontal", -1); break;
			case "right": Input.SetAxis("Horizontal", 1); break;
			case "up": Input.SetAxis("Vertical", 1); break;
			case "down": Input.SetAxis("Vertical", -1); break;
			case "1": Input.Hold("ChangePlayer1"); break;
			case "2": Input.Hold("ChangePlayer2"); break;
			case "r": Input.Hold("Restart"); break;
			case "p": Input.Hold("Pause"); break;
			case "esc": Input.Hold(KeyCode.Escape); break;
		}
	}

	static void Print()
	{
		Console.WriteLine("== scene " + Application.loadedLevelName);
		foreach(GUIText text in Engine.objects.Select(o => o.GetComponent<GUIText>()).Where(t => t != null && t.text != ""))
			Console.WriteLine("text: " + text.text.Replace("\n", "\n      ") + " (size " + text.fontSize + ", font " + (text.font?.name ?? "none") + ")");
		AudioSource playing = Engine.objects.Select(o => o.GetComponent<AudioSource>()).FirstOrDefault(a => a != null && a.isPlaying);
		Console.WriteLine("clip: " + (playing?.clip.name ?? "none"));
		if(Application.loadedLevelName != "map")
			return;
		var fade = GUI.draws.Where(d => d.position.width == Screen.width && d.position.height == Screen.height);
		Console.WriteLine("level " + GameMaster.CurrentLevel + ", persona " + GameMaster.ActivePlayer + (GameMaster.isPause ? ", paused" : ", playing")
		                  + ", fade " + fade.Select(d => d.color.a).FirstOrDefault().ToString("0.00"));
		foreach(var draw in GUI.draws.Except(fade))
			Console.WriteLine("hud: " + draw.texture.name + " at (" + draw.position.x + ", " + draw.position.y + ")");
		Color light = GameObject.FindGameObjectWithTag("Light").light.color;
		Console.WriteLine("light: " + light.r.ToString("0.00") + " " + light.g.ToString("0.00") + " " + light.b.ToString("0.00"));
		foreach(string row in Board())
			Console.WriteLine(row);
	}

	/// <summary>
	/// Ten rows, z = 9 at the top, x = 0 to 9 left to right: each cell the glyph of the character,
	/// box or sphere standing there, else of the tile.
	/// </summary>
	static string[] Board()
	{
		char[,] tiles = new char[10, 10], moving = new char[10, 10];
		Transform map = GameMaster.CurrentMap.transform;
		for(int i = 0; i < map.childCount; i++)
		{
			GameObject obj = map.GetChild(i).gameObject;
			int x = (int)Math.Round(obj.transform.position.x), z = (int)Math.Round(obj.transform.position.z);
			(obj.GetComponent<MonoBehaviour>() is CharacterMove or Box or Sphere ? moving : tiles)[x, z] = obj.glyph;
		}
		return Enumerable.Range(0, 10).Reverse().Select(z => new string(Enumerable.Range(0, 10).Select(x => moving[x, z] != '\0' ? moving[x, z] : tiles[x, z] != '\0' ? tiles[x, z] : ' ').ToArray())).ToArray();
	}
}
