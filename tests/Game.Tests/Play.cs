using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: the example's scenes, frames of the engine stand-in and
/// typed commands. The engine's state is static, so the tests run one at a time.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Scenes.Register();
		Engine.quit = false;
		GameMaster.isPause = false;
		Input.Release();
	}

	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame(0.05f);
	}

	/// <summary>
	/// The map scene at a level after its intro: persona 1 has taken over and input is unlocked.
	/// </summary>
	protected static void Persona1(int level = 0)
	{
		Load("map");
		if(level > 0)
			GameMaster.LoadLevel(level);
		Steps("", "", "", "");
	}

	protected static void Run(float seconds)
	{
		for(float t = 0; t < seconds - 0.001f; t += 0.05f)
			Engine.Frame(0.05f);
	}

	protected static void Steps(params string[] commands)
	{
		foreach(string command in commands)
			Program.Step(command);
	}

	static IEnumerable<GameObject> OnMap()
	{
		Transform map = GameMaster.CurrentMap.transform;
		return Enumerable.Range(0, map.childCount).Select(i => map.GetChild(i).gameObject);
	}

	static (int, int) Cell(GameObject obj)
	{
		return ((int)System.Math.Round(obj.transform.position.x), (int)System.Math.Round(obj.transform.position.z));
	}

	/// <summary>
	/// The map's objects standing on a cell, tiles and movers alike.
	/// </summary>
	protected static List<GameObject> At(int x, int z)
	{
		return OnMap().Where(o => Cell(o) == (x, z)).ToList();
	}

	protected static List<string> Names(int x, int z)
	{
		return At(x, z).Select(o => o.name).ToList();
	}

	protected static (int, int) Where(string name)
	{
		return Cell(OnMap().Single(o => o.name == name));
	}

	protected static AudioSource Music()
	{
		return Camera.main.gameObject.GetComponent<AudioSource>();
	}
}
