using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the example's scenes and commands.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void LevelStartLaysOutLevelZeroAndShowsItsTitleForTwoSeconds()
	{
		Load("map");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
		Assert.Equal(new[] { "Empty", "Char2" }, Names(1, 5));
		Assert.Equal(new[] { "Empty", "Char1" }, Names(8, 5));
		Assert.Equal(new[] { "Empty", "Teddy" }, Names(4, 3));
		Assert.Equal("Door are behind me", GameMaster.CurrentMap.mapName.text);
		Run(1.9f);
		Assert.Equal("Door are behind me", GameMaster.CurrentMap.mapName.text);
		Run(0.15f);
		Assert.Equal("", GameMaster.CurrentMap.mapName.text);
	}

	[Fact]
	public void FloorButtonOpensTheDoorWhilePressedAndClosesItWhenLeft()
	{
		Persona1();
		Steps("2", "", "");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
		Steps("up");
		Assert.Contains("Char2", Names(1, 6));
		Assert.Equal(new[] { "DoorOpen" }, Names(0, 5));
		Steps("down");
		Assert.Equal(new[] { "Door" }, Names(0, 5));
	}
}
