/*
 * Checks single rules without typed commands. It loads levels straight through GameMaster, sets
 * ActivePlayer by hand and sends messages to tiles, running one frame after each change before
 * reading the board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void SpikesShowWhatEachPersonaMeetsUnlessAButtonDeactivatedThem()
	{
		Load("map");
		GameMaster.LoadLevel(3);
		Engine.Frame(0.05f);
		// Each case is persona, message, the name expected at (6, 2) and the name expected at (1,
		// 2). The cases run in order on the same two tiles, so each one starts from the state the
		// one before left.
		var cases = new[]
		{
			(0, "Activate", "SpikesEmpty", "SpikesEmpty2"),
			(0, "Deactivate", "SpikesEmpty", "SpikesEmpty2"),
			(1, "Activate", "Grass", "Dziura"),
			(1, "Deactivate", "Grass", "SpikesEmpty2"),
			(2, "Activate", "Spikes", "DziuraBrak"),
			(2, "Deactivate", "SpikesEmpty", "DziuraBrak"),
		};
		foreach(var (persona, message, good, bad) in cases)
		{
			GameMaster.ActivePlayer = persona;
			At(6, 2)[0].SendMessage(message, SendMessageOptions.DontRequireReceiver);
			At(1, 2)[0].SendMessage(message, SendMessageOptions.DontRequireReceiver);
			Engine.Frame(0.05f);
			Assert.Equal(new[] { good, bad }, new[] { Names(6, 2).Single(), Names(1, 2).Single() });
		}
	}

	[Fact]
	public void BoxesMorphByTheirTagAndThePersona()
	{
		Load("map");
		GameMaster.LoadLevel(3);
		Engine.Frame(0.05f);
		// Index 1 is the mover, since the tile is listed first on each cell.
		GameObject box = At(5, 3)[1], teddy = At(1, 5)[1];
		GameMaster.ReloadLevel();
		Engine.Frame(0.05f);
		// Object equality compares references among live objects, so reloading under persona 0
		// keeps the very same box and teddy.
		Assert.Equal(new[] { box, teddy }, new[] { At(5, 3)[1], At(1, 5)[1] });
		foreach(var (persona, possible1, possible2) in new[] { (1, "Rabbit", "Teddy"), (2, "Box", "Sack") })
		{
			GameMaster.ActivePlayer = persona;
			GameMaster.ReloadLevel();
			Engine.Frame(0.05f);
			Assert.Equal(new[] { possible1, possible2 }, new[] { Names(5, 3)[1], Names(1, 5)[1] });
		}
	}

	[Fact]
	public void MoversGoOnlyOntoFreePossibleTiles()
	{
		Persona1();
		Map map = GameMaster.CurrentMap;
		Assert.False(map.MoveToPositionOnMap(9, 5, 8, 5));
		Assert.False(map.MoveToPositionOnMap(0, 5, 1, 5));
		Assert.False(map.MoveToPositionOnMap(4, 3, 5, 3));
		// The arguments are destination first, then source. After this move, (7, 5) is taken and
		// (8, 5) is free, as the next two checks show.
		Assert.True(map.MoveToPositionOnMap(7, 5, 8, 5));
		Assert.False(map.CheckPosition(7, 5));
		Assert.True(map.CheckPosition(8, 5));
		At(0, 5)[0].SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
		Engine.Frame(0.05f);
		Assert.Equal(new[] { "DoorOpen" }, Names(0, 5));
		// Opening the door does not make it a place a mover can be moved onto.
		Assert.False(map.MoveToPositionOnMap(0, 5, 1, 5));
	}

	[Fact]
	public void ButtonsClearTheSpikesAndHolesLinkedToThem()
	{
		Persona1(1);
		Steps("up", "up", "up");
		// The key is held for the first frame only, since Release runs after every frame. The loop
		// covers 63 frames, or 3.15 s, spanning the whole switch.
		Input.Hold("ChangePlayer2");
		for(int frame = 0; frame < 63; frame++)
		{
			Engine.Frame(0.05f);
			Input.Release();
			// A cleared spike stays cleared through the morph, not just from the button's next resend.
			Assert.DoesNotContain("Spikes", Names(1, 7));
		}
		Assert.Equal((8, 8), Where("Hanger"));
		Assert.Equal(new[] { "SpikesEmpty", "SpikesEmpty", "SpikesEmpty", "Spikes" }, new[] { Names(1, 7)[0], Names(2, 7)[0], Names(2, 8)[0], Names(1, 5)[0] });
		Steps("down");
		Assert.Equal((1, 7), Where("Char2"));

		Persona1(2);
		Assert.Contains("Dziura", Names(1, 5));
		// Char2 walks down twice and the player switches back. Persona 1 then sees the hole at (1,
		// 5) cleared.
		Steps("2", "", "", "down", "down", "1", "", "");
		Assert.Equal(new[] { "SpikesEmpty2" }, Names(1, 5));
	}
}
