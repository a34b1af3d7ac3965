using UnityEngine;

/// <summary>
/// The engine's part: builds the two scenes in code, as the engine would load them from scene files,
/// with blank placeholder clips, textures and font.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// RegisterScene stores by name and overwrites, so calling Register again, as each test's
		// setup does, replaces the builders rather than failing on a duplicate key.
		Engine.RegisterScene("credits", BuildCredits);
		Engine.RegisterScene("map", BuildMap);
	}

	public static void BuildCredits()
	{
		GameObject intro = new GameObject("Credits");
		creditsScript credits = intro.AddComponent<creditsScript>();
		credits.audioSource = intro.AddComponent<AudioSource>();
		credits.audioSource.clip = new AudioClip { name = "Intro" };
		credits.newFont = new Font { name = "IntroFont" };
		credits.textElements = new GUIText[3];
		// Each text gets its own object, not parented to Credits; the script reaches them through
		// this array.
		for(int i = 0; i < 3; i++)
			credits.textElements[i] = new GameObject("Text" + (i + 1)).AddComponent<GUIText>();
	}

	public static void BuildMap()
	{
		// The tag matters: Camera.main looks this object up by MainCamera, and the tests read the
		// music from its AudioSource.
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		// Program.Print and the tests find this light by its Light tag.
		new GameObject("Light") { tag = "Light" }.AddComponent<Light>();
		Map map = new GameObject("Map").AddComponent<Map>();
		map.mapName = new GameObject("Map Name").AddComponent<GUIText>();
		map.mapNameBg = new GameObject("Map Name Background").AddComponent<GUITexture>();
		GameMaster master = new GameObject("GameMaster").AddComponent<GameMaster>();
		master.fadeTexture = new Texture2D { name = "fadeTexture" };
		master.LeftOn = new Texture2D { name = "LeftOn" };
		master.LeftOff = new Texture2D { name = "LeftOff" };
		master.RightOn = new Texture2D { name = "RightOn" };
		master.RightOff = new Texture2D { name = "RightOff" };
		master.Happy_bg = new AudioClip { name = "Happy_bg" };
		master.Crazy_bg = new AudioClip { name = "Crazy_bg" };
	}
}
