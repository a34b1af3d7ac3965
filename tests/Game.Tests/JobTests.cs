/*
 * Plays whole jobs through the example's scenes with the Play helpers. Each command goes through
 * Program.Step, which holds its key for one frame and then runs twenty more, so one step is 21
 * frames of 0.05 s, or 1.05 s. An empty command only waits. The checks read the names and cells of
 * the map's children, texts, music, GUI draws and light.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the example's scenes and commands.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void IntroPlaysItsClipShowsTheStoryAndEscapeLoadsTheMap()
	{
		// Load runs one frame, so whatever the credits script sets up when it starts is in place
		// before these checks.
		Load("credits");
		creditsScript credits = (creditsScript)Object.FindObjectOfType(typeof(creditsScript));
		GUIText[] texts = credits.textElements;
		Assert.True(credits.audioSource.isPlaying);
		Assert.Equal(new[] { "Global Game Jam 2014", "LAST YEAR" }, texts.Take(2).Select(t => t.text));
		Assert.StartsWith("He collected all his parts", texts[2].text);
		Assert.Equal(new[] { 40, 36, 30 }, texts.Select(t => t.fontSize));
		Assert.All(texts, t => Assert.Same(credits.newFont, t.font));
		// A scene load asked for during a frame takes effect at that frame's end in Engine.Frame,
		// so the map is loaded and running by the end of the step.
		Steps("esc");
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal("Door are behind me", GameMaster.CurrentMap.mapName.text);
	}

	[Fact]
	public void LevelStartLaysOutLevelZeroAndShowsItsTitleForTwoSeconds()
	{
		Load("map");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
		Assert.Equal(new[] { "Empty", "Char2" }, Names(1, 5));
		Assert.Equal(new[] { "Empty", "Char1" }, Names(8, 5));
		Assert.Equal(new[] { "Empty", "Teddy" }, Names(4, 3));
		Assert.Equal("Door are behind me", GameMaster.CurrentMap.mapName.text);
		// With Load's frame, Run(1.9f) makes 39 frames, or 1.95 s, and the title still shows.
		// Run(0.15f) adds 3 more, reaching 2.1 s, by which time it is cleared.
		Run(1.9f);
		Assert.Equal("Door are behind me", GameMaster.CurrentMap.mapName.text);
		Run(0.15f);
		Assert.Equal("", GameMaster.CurrentMap.mapName.text);
	}

	[Fact]
	public void IntroCountdownHandsOverToPersonaOneAtFullBlack()
	{
		Load("map");
		// With Load's frame this is 38 frames, or 1.9 s. The next Run adds 10 frames, reaching 2.4
		// s, by which point persona 1 has taken over.
		Run(1.85f);
		Assert.Equal(0, GameMaster.ActivePlayer);
		Run(0.5f);
		Assert.Equal(1, GameMaster.ActivePlayer);
		Assert.Contains("Char2", Names(1, 5));
		// 17 more frames bring the scene to 65 frames, or 3.25 s, by which point the room has
		// morphed for persona 1.
		Run(0.85f);
		Assert.Contains("Closet", Names(1, 5));
		Assert.Contains("Unicorn", Names(2, 1));
		Assert.Equal(new Color(0.8627451f, 0.15686275f, 0.78431374f), At(8, 5).Last().transform.GetChild(0).gameObject.renderer.material.color);
		Transform wall = At(0, 4).Single().transform;
		// The second child still has the blank material that the prefab loader gives every child,
		// so its texture name is null.
		Assert.Equal(new[] { "WallGood", null }, new[] { wall.GetChild(0), wall.GetChild(1) }.Select(c => c.gameObject.renderer.material.mainTexture?.name));
		Assert.Equal(new Color(0.88235295f, 0.14901961f, 0.77254903f), GameObject.FindGameObjectWithTag("Light").light.color);
		Assert.True(Music().isPlaying);
		Assert.Equal("Happy_bg", Music().clip.name);
		// The first left, given 3.25 s in, leaves Char1 where it is. Only the next one moves it.
		Steps("left");
		Assert.Equal((8, 5), Where("Char1"));
		Steps("left");
		Assert.Equal((7, 5), Where("Char1"));
	}

	[Fact]
	public void ActivePersonaWalksOneCellAKeyAndWallsBlockIt()
	{
		Persona1();
		Steps("left");
		Assert.Equal((7, 5), Where("Char1"));
		Steps("up");
		Assert.Equal((7, 6), Where("Char1"));
		Steps("right");
		Assert.Equal((8, 6), Where("Char1"));
		// Down returns Char1 to (8, 5). Right is then refused, because (9, 5) cannot be entered
		// (see RuleTests), so Char1 stays.
		Steps("down", "right");
		Assert.Equal((8, 5), Where("Char1"));
		Assert.Equal((1, 5), Where("Closet"));
	}

	[Fact]
	public void PersonaOnePushesItsOwnObjectsOnly()
	{
		Persona1();
		// From (8, 5), two downs and three lefts reach (5, 3). The fourth left meets the Teddy at
		// (4, 3), which persona 1 neither pushes nor passes.
		Steps("down", "down", "left", "left", "left", "left");
		Assert.Equal((5, 3), Where("Char1"));
		Assert.Equal((4, 3), Where("Teddy"));

		Persona1(3);
		Steps("left");
		Assert.Equal((7, 2), Where("Char1"));
		Assert.Contains("Rabbit", Names(6, 2));
		// The two empty steps give the sphere two more seconds to settle before its cell is
		// checked.
		Steps("up", "", "");
		Assert.Equal((7, 3), Where("Char1"));
		Assert.Contains("Sphere", Names(7, 7));
	}

	[Fact]
	public void SwitchingToPersonaTwoMorphsTheRoom()
	{
		Persona1();
		Steps("2");
		Assert.Equal((8, 5), Where("Hanger"));
		Assert.Contains("Sack", Names(4, 3));
		Assert.Contains("Coffin", Names(2, 1));
		Assert.Contains(At(0, 4).Single().transform.GetChild(0).gameObject.renderer.material.mainTexture.name, new[] { "WallBad1", "WallBad2" });
		Assert.Equal("Crazy_bg", Music().clip.name);
		Assert.Contains(GUI.draws, d => d.texture.name == "RightOn");
		// A fade takes a second each way, so one second after the key the screen is just past black.
		Assert.True(GUI.draws.Last().color.a > 0.9f);
		// Two empty steps let the fade back finish, so up then moves Char2 from (1, 5) to (1, 6).
		Steps("", "", "up");
		Assert.Equal((1, 6), Where("Char2"));
		GameObject sack = At(4, 3).Single(o => o.name == "Sack");
		// Choosing the persona that is already active does not rebuild the room: the same Sack
		// object is still on the cell.
		Steps("2");
		Assert.Equal(2, GameMaster.ActivePlayer);
		Assert.Contains(sack, At(4, 3));
	}

	[Fact]
	public void FloorButtonOpensTheDoorWhilePressedAndClosesItWhenLeft()
	{
		Persona1();
		Steps("2", "", "");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
		// Up puts Char2 on (1, 6), which opens the door at (0, 5). Down takes it off again, which
		// shuts the door.
		Steps("up");
		Assert.Contains("Char2", Names(1, 6));
		Assert.Equal(new[] { "DoorOpen" }, Names(0, 5));
		Steps("down");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
	}

	[Fact]
	public void PersonaOneLeavesThroughTheOpenDoorOnly()
	{
		Persona1();
		// The second up takes Char2 off the button, so the door is shut when Char1's eight lefts
		// reach (1, 5).
		Steps("2", "", "", "up", "up", "1", "", "", "left", "left", "left", "left", "left", "left", "left", "left");
		Assert.Equal(0, GameMaster.CurrentLevel);
		Assert.Equal((1, 5), Where("Char1"));
		// Down puts Char2 back on the button. The open door lets Char1 through, and level 1 begins
		// with its intro under persona 0.
		Steps("2", "", "", "down", "1", "", "", "left");
		Assert.Equal(1, GameMaster.CurrentLevel);
		Assert.Equal(0, GameMaster.ActivePlayer);
		Assert.Equal("Round 2", GameMaster.CurrentMap.mapName.text);
	}

	[Fact]
	public void RestartPutsTheLevelBackUnlessAFadeIsRunning()
	{
		Persona1();
		// r comes about a second after 2, while the fade back is still running. It is ignored, so
		// Char1's move stays, now shown as the Hanger at (7, 5).
		Steps("left", "2", "r");
		Assert.Equal((7, 5), Where("Hanger"));
		// Once the fade is over, r rebuilds the level as it started: persona 0, both characters
		// back home and the door shut.
		Steps("", "", "up", "r");
		Assert.Equal(0, GameMaster.ActivePlayer);
		Assert.Equal((8, 5), Where("Char1"));
		Assert.Equal((1, 5), Where("Char2"));
		Assert.Equal(new[] { "Door" }, Names(0, 5));
	}

	[Fact]
	public void PauseFreezesTheGameAndEscapeQuitsOnlyWhilePaused()
	{
		Load("map");
		// p pauses right after Load's single frame. For three more seconds the countdown that
		// would hand over at about 2.4 s does not run.
		Steps("p", "", "", "");
		Assert.Equal(0, GameMaster.ActivePlayer);
		Steps("p", "", "", "", "");
		Assert.Equal(1, GameMaster.ActivePlayer);
		// Escape while playing does not quit. Left while paused does not move Char1.
		Steps("esc", "p", "left");
		Assert.False(Engine.quit);
		Assert.Equal((8, 5), Where("Char1"));
		Steps("p", "left");
		Assert.Equal((7, 5), Where("Char1"));
		Steps("p", "esc");
		Assert.True(Engine.quit);
	}
}
