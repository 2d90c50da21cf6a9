/// <summary>
/// Three key states; Enabled is listed first, so it is the default value.
/// </summary>
public enum KeyMode
{
 Enabled, Disabled, Hidden
}
