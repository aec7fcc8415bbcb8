/// <summary>
/// What a shared screenshot shows over the game: the run just played, or the player's records.
/// </summary>
public enum ScreenshotType
{
	Session,
	Records
}
