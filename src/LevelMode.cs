/// <summary>
/// Two ways a level is presented; Picture is the default value.
/// </summary>
public enum LevelMode
{
 Picture, Emoji
}
