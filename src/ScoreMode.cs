/// <summary>
/// Chooses the current or the total score; Current is the default.
/// </summary>
public enum ScoreMode
{
 Current,Total
}
