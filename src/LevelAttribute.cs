/// <summary>
/// Six attribute kinds for a level, with Charisma as the default value.
/// </summary>
public enum LevelAttribute
{
 Charisma,Constitution,Dexterity,Intelligence,Strength,Wisdom
}
