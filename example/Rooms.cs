// Placeholder until example-rooms writes the rooms' contents.
public static partial class Scenes
{
	public static void BuildRooms(Hospital h) { }
}
