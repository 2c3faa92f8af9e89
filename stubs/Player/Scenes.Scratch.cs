// Temporary scratch: stands in for Scenes.Game.cs until it exists. Delete before finishing.
public static partial class Scenes
{
	static void Game() {}
}
