using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class RoomScratchTests
{
	readonly ITestOutputHelper o;
	public RoomScratchTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		RoomTests.Play();
		Game.MoveTo("Ambulance");
		o.WriteLine(Game.Run("drag Ambulance/Stretcher"));
		o.WriteLine(Game.MoveTo("Elevator0"));
		o.WriteLine(Game.Run("over Elevator0/Shaft/Cabin/StretcherSlot", "drop", "show Elevator0/Shaft/Cabin/StretcherSlot", "show Elevator0/Shaft/Cabin/SpotL", "show Ambulance/Stretcher"));
	}
}
